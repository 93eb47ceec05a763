/*
 * Checks the equality of Empty and Unit: the shared instance equals its clone through both Equals
 * and ==, a null reference equals only null, and != gives the opposite result, including when null
 * stands on either side.
 */
using Solvario.Agents;
using Xunit;

namespace Solvario.Agents.Tests
{
    public sealed class EmptyAndUnitTests
    {
        [Fact]
        public void EmptyEqualsEveryEmptyAndNullEqualsOnlyNull()
        {
            Empty none = null;

            Assert.True(Empty.Instance.Equals((object)Empty.Instance.Clone()));
            // Equals with a null argument must return false, not throw.
            Assert.False(Empty.Instance.Equals(none));
            Assert.True(Empty.Instance == Empty.Instance.Clone());
            // Null on the left side of == must compare without an exception and give false.
            Assert.False(none == Empty.Instance);
            Assert.True(none == null);
            Assert.False(none != null);
            Assert.True(Empty.Instance != none);
            Assert.False(Empty.Instance != Empty.Instance);
        }

        [Fact]
        public void UnitEqualsEveryUnitAndNullEqualsOnlyNull()
        {
            Unit none = null;

            Assert.True(Unit.Instance.Equals((object)Unit.Instance.Clone()));
            Assert.False(Unit.Instance.Equals(none));
            Assert.True(Unit.Instance == Unit.Instance.Clone());
            Assert.False(none == Unit.Instance);
            Assert.True(none == null);
            Assert.False(none != null);
            Assert.True(Unit.Instance != none);
        }
    }
}
