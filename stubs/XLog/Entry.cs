// Stand-in for the XLog logging library: one log line before it is formatted.
using System;

namespace XLog
{
    public sealed class Entry
    {
        public Entry(DateTime time, LogLevel level, string tag, long category, string message, Exception exception)
        {
            Time = time;
            Level = level;
            Tag = tag;
            Category = category;
            Message = message;
            Exception = exception;
        }

        public DateTime Time { get; }
        public LogLevel Level { get; }
        public string Tag { get; }
        public long Category { get; }
        public string Message { get; }
        public Exception Exception { get; }
    }
}
