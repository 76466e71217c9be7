// Stands in for Java.Util.Date: a moment, in milliseconds since 1970 (UTC).
using System;

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds())
        {
        }

        public Date(long time)
        {
            Time = time;
        }

        public long Time { get; }

        public bool After(Date when) => Time > when.Time;

        public bool Before(Date when) => Time < when.Time;
    }
}
