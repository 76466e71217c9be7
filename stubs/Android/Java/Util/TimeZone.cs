// Stands in for Java.Util.TimeZone: the device's time zone, this machine's.
using System;

namespace Java.Util
{
    public class TimeZone : Java.Lang.Object
    {
        private readonly TimeZoneInfo _zone;

        private TimeZone(TimeZoneInfo zone)
        {
            _zone = zone;
        }

        public static TimeZone Default => new TimeZone(TimeZoneInfo.Local);

        /// <summary>The zone's offset from UTC at the moment, in milliseconds.</summary>
        public int GetOffset(long date) =>
            (int) _zone.GetUtcOffset(DateTimeOffset.FromUnixTimeMilliseconds(date)).TotalMilliseconds;
    }
}
