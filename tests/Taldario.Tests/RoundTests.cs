/*
 * Checks decimal rounding to a number of places. A negative place count rounds left of the point.
 * Negative values round by their magnitude, and the nullable forms pass null through or give a
 * stated default.
 */
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class RoundTests
    {
        [Fact]
        public void RoundsOffUpAndDown()
        {
            Assert.Equal(1.3m, Round.RoundOff(1.25m, 1));
            Assert.Equal(1.2m, Round.RoundOff(1.249m, 1));
            Assert.Equal(1.3m, Round.RoundUp(1.21m, 1));
            Assert.Equal(1.2m, Round.RoundDown(1.29m, 1));
            // One place to the left turns 123 into 120.
            Assert.Equal(120m, Round.RoundOff(123m, -1));
        }

        [Fact]
        public void NegativeValuesRoundAwayFromZeroLikeTheirMagnitude()
        {
            Assert.Equal(-1.3m, Round.RoundOff(-1.25m, 1));
            // Rounding up moves away from zero, to -1.3, and rounding down moves toward zero, to
            // -1.2.
            Assert.Equal(-1.3m, Round.RoundUp(-1.21m, 1));
            Assert.Equal(-1.2m, Round.RoundDown(-1.29m, 1));
        }

        [Fact]
        public void NullableFormsGiveNullOrTheirDefault()
        {
            Assert.Null(Round.RoundOff((decimal?)null, 1));
            Assert.Null(Round.RoundUp((decimal?)null, 1));
            Assert.Null(Round.RoundDown((decimal?)null, 1));
            Assert.Equal(1.3m, Round.RoundOff((decimal?)1.25m, 1));
            // The third argument is returned for null; a value is rounded and the default ignored.
            Assert.Equal(5m, Round.RoundOff(null, 1, 5m));
            Assert.Equal(5m, Round.RoundUp(null, 1, 5m));
            Assert.Equal(5m, Round.RoundDown(null, 1, 5m));
            Assert.Equal(1.2m, Round.RoundDown(1.29m, 1, 5m));
        }
    }
}
