using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace Solvario.Agents
{
    /// <summary>
    /// Thrown whenever a failure needs to be reported.
    /// In contrast to other exceptions, whose throw is part of their exceptional nature, 
    /// this exception type is intended to report usually defined conditions, such as an
    /// error during a Windows API call. The idea is, that a try/catch block intended to catch
    /// all possible failures needs to be able to separate this usually defined failure from 
    /// other 'unintentional' exceptions. 
    /// As all failure methods throw a <see cref="FailureException"/>, this will do the trick.
    /// </summary>
    [Serializable]
    public class FailureException : Exception
    {
        private readonly Int32 mFailureNumber;
        private readonly Object[] mArguments;


        /// <summary>Returns the 'Failure Number' associated with this exception.</summary>
        public Int32 FailureNumber
        {
            get
            {
                return this.mFailureNumber;
            }
        }
        /// <summary>Returns the facility code associated with this exception.</summary>
        public Int32 FacilityCode
        {
            get
            {
                // The upper 16 bits of the failure number, as packed by the constructor taking
                // facility and failure codes.
                return Helper.GetHighWord(this.mFailureNumber);
            }
        }
        /// <summary>Returns the failure code associated with this exception.</summary>
        public Int32 FailureCode
        {
            get
            {
                // The lower 16 bits of the failure number.
                return Helper.GetLowWord(this.mFailureNumber);
            }
        }
        /// <summary>Returns the arguments associated with this exception.</summary>
        public Object[] Arguments
        {
            get
            {
                // Returns the stored array itself, so callers can change its elements.
                return this.mArguments;
            }
        }
        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        public override String Message
        {
            get
            {
                // Message is built from ToString, so both return the same text and the null passed
                // to the base constructor never shows.
                return ToString();
            }
        }


        /// <summary>
        /// Initializes an instance of <see cref="FailureException"/>
        /// </summary>
        /// <param name="failureNumber">Failure Number.</param>
        /// <param name="arguments">Failure Arguments.</param>
        public FailureException(Int32 failureNumber, params Object[] arguments)
            : this(failureNumber, null, arguments)
        {
        }
        /// <summary>
        /// Initializes an instance of <see cref="FailureException"/>
        /// </summary>
        /// <param name="failureNumber">Failure Number.</param>
        /// <param name="innerException">(Inner) Exception.</param>
        /// <param name="arguments">Failure Arguments.</param>
        public FailureException(Int32 failureNumber, Exception innerException, params Object[] arguments)
            : base(null, innerException)
        {
            this.mFailureNumber = failureNumber;
            // The array is stored as given, without copying.
            this.mArguments = arguments;
        }
        /// <summary>
        /// Initializes an instance of <see cref="FailureException"/>
        /// </summary>
        /// <param name="facilityCode">Facility Code.</param>
        /// <param name="failureCode">Failure Code.</param>
        /// <param name="arguments">Failure Arguments.</param>
        public FailureException(Int32 facilityCode, Int32 failureCode, params Object[] arguments)
            : this(facilityCode, failureCode, null, arguments)
        {
        }
        /// <summary>
        /// Initializes an instance of <see cref="FailureException"/>
        /// </summary>
        /// <param name="facilityCode">Facility Code.</param>
        /// <param name="failureCode">Failure Code.</param>
        /// <param name="innerException">(Inner) Exception.</param>
        /// <param name="arguments">Failure Arguments.</param>
        public FailureException(Int32 facilityCode, Int32 failureCode, Exception innerException, params Object[] arguments)
            : base(null, innerException)
        {
            // The facility code becomes the high word and the failure code the low word, so
            // FacilityCode and FailureCode later return these two values.
            this.mFailureNumber = Helper.MakeDWord(facilityCode, failureCode);
            this.mArguments = arguments;
        }
        /// <summary>
        /// Initialises an instance of <see cref="FailureException"/>
        /// </summary>
        /// <param name="exception">Exception to duplicate.</param>
        public FailureException(FailureException exception)
            : base(null, exception)
        {
            // The base constructor has already run with the given exception as the inner
            // exception, so this check only takes effect after that.
            Verify.NotNull(exception, "exception", null);

            // The failure number is copied, so the new exception reports the same facility and
            // failure codes as the one it wraps.
            this.mFailureNumber = exception.FailureNumber;
            // The arguments array is shared with the wrapped exception, not copied, so a change to
            // an element shows in both.
            this.mArguments = exception.Arguments;
        }

        /// <summary>
        /// Returns a string representation of the current exception. (overrides <see cref="Exception.ToString()"/>)
        /// Format is: "FailureException(FailureNumber=0x{0:X8}, Arguments={1})"
        /// </summary>
        /// <returns>String-representation</returns>
        public override String ToString()
        {
            // The invariant culture keeps the text the same on every machine. X8 pads the number
            // to eight hex digits, so a failure number of 5 is shown as 0x00000005.
            return String.Format(CultureInfo.InvariantCulture,
                "FailureException(FailureNumber=0x{0:X8}, Arguments={1})",
                this.mFailureNumber, 
                this.mArguments.AsString(";"));
        }


        #region ISerializable Member

        /// <summary>
        /// ctor needed by object serializer to instantiate a serialized object.
        /// </summary>
        /// <param name="info">Contains the object's state information.</param>
        /// <param name="context">Contains the source and destination of the serialization stream.</param>
        protected FailureException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the same two keys that GetObjectData writes, so a key renamed in one
            // place must be renamed in the other, or deserialization throws.
            this.mFailureNumber = info.GetInt32("FailureNumber");
            // The arguments array is serialized with the exception, so every argument must itself
            // be serializable for the exception to cross a process boundary.
            this.mArguments = (Object[])info.GetValue("Arguments", typeof(Object[]));
        }

        /// <summary>
        /// Gets the SerializationInfo with the information needed to serialize the current Exception object.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call must stay so the message, inner exception and stack trace travel along
            // with the two fields added after it.
            base.GetObjectData(info, context);
            info.AddValue("FailureNumber", this.mFailureNumber);
            info.AddValue("Arguments", this.mArguments, typeof(Object[]));
        }

        #endregion
    }
}
