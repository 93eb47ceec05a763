/*
 * Checks FailureException: a facility code and a failure code are packed into one 32-bit failure
 * number, the message shows that number in hex together with the arguments, and serialized data is
 * read back through the serialization constructor.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Solvario.Agents;
using Xunit;

namespace Solvario.Agents.Tests
{
    public sealed class FailureExceptionTests
    {
        /// <summary>
        /// The subclass lets the test call the base serialization constructor directly.
        /// </summary>
        private sealed class ReadBackFailure : FailureException
        {
            public ReadBackFailure(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }
        }

        [Fact]
        public void FacilityAndFailureCodesArePackedIntoTheHighAndLowWords()
        {
            // Facility 0xFFFF in the high word and failure 0x1234 in the low word give 0xFFFF1234;
            // the comparison value is cast unchecked because it is negative as an Int32.
            var packed = new FailureException(0xFFFF, 0x1234);
            var unpacked = new FailureException(unchecked((Int32)0xFFFF1234));

            Assert.Equal(unchecked((Int32)0xFFFF1234), packed.FailureNumber);
            Assert.Equal(0xFFFF, unpacked.FacilityCode);
            Assert.Equal(0x1234, unpacked.FailureCode);
        }

        [Fact]
        public void MessageShowsTheFailureNumberAndTheArguments()
        {
            var culture = CultureInfo.CurrentCulture;
            // German formatting would write 2.5 as "2,5", so the expected "2.5" shows that the
            // arguments are formatted the same way whatever the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var failure = new FailureException(5, "disk", 7, 2.5);

                Assert.Equal("FailureException(FailureNumber=0x00000005, Arguments=disk;7;2.5)", failure.Message);
                Assert.Equal(failure.Message, failure.ToString());
            }
            finally
            {
                // Restores the culture so that other tests on this thread are not affected.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SerializedDataIsReadBackByTheSerializationConstructor()
        {
            var failure = new FailureException(2, 3, "a", 1);
            var info = new SerializationInfo(typeof(FailureException), new FormatterConverter());
            var context = new StreamingContext(StreamingContextStates.All);
#pragma warning disable SYSLIB0050, SYSLIB0051
            // Writes the failure number and the arguments into info, which is the same info the
            // constructor below reads from.
            failure.GetObjectData(info, context);
#pragma warning restore SYSLIB0050, SYSLIB0051

            var readBack = new ReadBackFailure(info, context);

            Assert.Equal(failure.FailureNumber, readBack.FailureNumber);
            Assert.Equal(new Object[] { "a", 1 }, readBack.Arguments);
        }
    }
}
