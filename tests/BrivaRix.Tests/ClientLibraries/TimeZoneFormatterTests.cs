/*
 * Checks only the shape of StandardTimeZoneFormatter's output: UTC with a signed hh:mm offset, and
 * the local time as yyyy-MM-ddTHH:mm:ss followed by that offset.
 */
using ClientLibraries.Common.TimeZoneFormatter;
using Xunit;

namespace BrivaRix.Tests.ClientLibraries
{
    public class TimeZoneFormatterTests
    {
        [Fact]
        public void FormatsTheOffsetAndTheLocalTimeWithIt()
        {
            var formatter = new StandardTimeZoneFormatter();

            Assert.Matches(@"^UTC[+-]\d\d:\d\d$", formatter.GetTimeZone());
            Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d[+-]\d\d:\d\d$", formatter.GetLocalTimeWithOffset());
        }
    }
}
