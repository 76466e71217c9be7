/*
 * Checks number extensions in Slots.Common.Utils. ToShortNotation applies the given format to the
 * shortened figure and leaves values below a thousand unchanged. ToShortenedStringEx rounds down.
 * FirstIndexOf returns the first match, or -1 when nothing matches.
 */
using Slots.Common.Utils;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class ShortNotationTests
    {
        [Fact]
        public void ShortNotationUsesTheGivenFormat()
        {
            Assert.Equal("1.3K", 1250L.ToShortNotation("0.#"));
            Assert.Equal("999", 999L.ToShortNotation("0.#"));
        }

        [Fact]
        public void ShortenedStringExNeverOverstates()
        {
            // 1,259,000 becomes 1.25M, not 1.26M.
            Assert.Equal("1.25M", 1259000L.ToShortenedStringEx());
        }

        [Fact]
        public void FirstIndexOfGivesMinusOneWhenNothingMatches()
        {
            Assert.Equal(1, new[] { 3, 5, 5 }.FirstIndexOf(x => x == 5));
            Assert.Equal(-1, new[] { 3 }.FirstIndexOf(x => x == 5));
        }
    }
}
