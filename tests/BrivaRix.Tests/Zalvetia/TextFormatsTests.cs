/*
 * Checks the formatting extensions for ordinals, time spans, byte sizes and shortened names.
 */
using System;
using Monosyne.Ext;
using Xunit;

namespace BrivaRix.Tests.Zalvetia
{
    public class TextFormatsTests
    {
        [Fact]
        public void OrdinalsTakeTheirEnglishSuffixWithTheTeensAsTh()
        {
            // 11 to 13 and 112 take th because their last two digits fall in the teens; 21 ends in
            // 1 and takes st.
            Assert.Equal("1st 2nd 3rd 4th 11th 12th 13th 21st 112th",
                string.Join(" ", 1.ToOrdinal(), 2.ToOrdinal(), 3.ToOrdinal(), 4.ToOrdinal(), 11.ToOrdinal(),
                    12.ToOrdinal(), 13.ToOrdinal(), 21.ToOrdinal(), 112.ToOrdinal()));
        }

        [Fact]
        public void TimesLeaveOutTheDaysUnlessTotalHoursAreAsked()
        {
            // One day, 3 hours, 4 minutes and 5 seconds: the first string drops the day and the
            // second adds it as 24 hours, giving 27.
            var span = new TimeSpan(1, 3, 4, 5);

            Assert.Equal("03:04:05", span.ToTimeString());
            Assert.Equal("27:04:05", span.ToTimeWithTotalHoursString());
            // The double is read as milliseconds: 90000 ms is 90 s, or 1 minute 30.
            Assert.Equal("00:01:30", 90000.0.ToTimeString());
        }

        [Fact]
        public void ByteSizesAndNamesAreShortened()
        {
            Assert.Equal("512 B", 512L.ToShortenedBytesString());
            // 1536 × 1024 bytes is 1.5 × 1024 × 1024, so the unit steps by 1024.
            Assert.Equal("1.5 MB", (1536L * 1024).ToShortenedBytesString());
            // A name longer than the limit keeps its first 8 characters and gains an ellipsis; a
            // shorter one is unchanged.
            Assert.Equal("Alexandr...", "Alexandra Smith".GetShortName(8));
            Assert.Equal("Ann", "Ann".GetShortName(8));
        }
    }
}
