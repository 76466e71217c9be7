/*
 * Checks ToShortenedString. The sign is kept, and an amount with no more digits than the given
 * precision is written in full with the format. The midpoint 1.25M follows the chosen rounding
 * mode.
 */
using Slots.Common.Utils;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class ShortenedAmountTests
    {
        [Theory]
        [InlineData(1250000, "1.3M")]
        [InlineData(-4200, "-4.2K")]
        public void LongAmountsAreShortened(long value, string expected)
        {
            Assert.Equal(expected, value.ToShortenedString());
        }

        [Fact]
        public void ShortAmountIsWrittenInFullUpToThePrecision()
        {
            Assert.Equal("9,999", 9999L.ToShortenedString(4, "#,0"));
            // 9999 has four digits and fits the precision of 4, while 10000 has five and is
            // shortened.
            Assert.Equal("10K", 10000L.ToShortenedString(4, "#,0"));
        }

        [Theory]
        [InlineData(TypeExtensions.RoundingMode.Round, "1.3M")]
        [InlineData(TypeExtensions.RoundingMode.HalfDown, "1.2M")]
        [InlineData(TypeExtensions.RoundingMode.BankersRounding, "1.2M")]
        [InlineData(TypeExtensions.RoundingMode.Down, "1.2M")]
        public void MidpointFollowsTheRoundingMode(TypeExtensions.RoundingMode rounding, string expected)
        {
            // Round takes 1.25 up to 1.3; HalfDown and Down go to 1.2, and banker's rounding picks
            // the even 1.2.
            Assert.Equal(expected, 1250000L.ToShortenedString(3, 1, "#.#", rounding));
        }
    }
}
