// Stand-in for the XLog logging library: a named logger that hands its lines to the manager's targets.
using System;

namespace XLog
{
    public sealed class Logger
    {
        private readonly LogManager _manager;

        internal Logger(LogManager manager, string tag, long category)
        {
            _manager = manager;
            Tag = tag;
            Category = category;
        }

        public string Tag { get; }
        public long Category { get; }

        public void Log(LogLevel level, string message, Exception ex = null) => _manager.Write(level, Tag, Category, message, ex);
        public void Log(LogLevel level, long category, string message, Exception ex = null) => _manager.Write(level, Tag, category, message, ex);

        public void Trace(string message, Exception ex = null) => Log(LogLevel.Trace, message, ex);
        public void Debug(string message, Exception ex = null) => Log(LogLevel.Debug, message, ex);
        public void Info(string message, Exception ex = null) => Log(LogLevel.Info, message, ex);
        public void Warn(string message, Exception ex = null) => Log(LogLevel.Warn, message, ex);
        public void Error(string message, Exception ex = null) => Log(LogLevel.Error, message, ex);
        public void Fatal(string message, Exception ex = null) => Log(LogLevel.Fatal, message, ex);

        public void Trace(long category, string message, Exception ex = null) => Log(LogLevel.Trace, category, message, ex);
        public void Debug(long category, string message, Exception ex = null) => Log(LogLevel.Debug, category, message, ex);
        public void Info(long category, string message, Exception ex = null) => Log(LogLevel.Info, category, message, ex);
        public void Warn(long category, string message, Exception ex = null) => Log(LogLevel.Warn, category, message, ex);
        public void Error(long category, string message, Exception ex = null) => Log(LogLevel.Error, category, message, ex);
        public void Fatal(long category, string message, Exception ex = null) => Log(LogLevel.Fatal, category, message, ex);

        public void Error(Exception ex) => Log(LogLevel.Error, ex?.Message, ex);
        public void Warn(Exception ex) => Log(LogLevel.Warn, ex?.Message, ex);
    }
}
