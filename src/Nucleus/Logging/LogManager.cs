/*
 * Routes log messages to one shared global handler, dropping those whose level shares no bit with
 * the configured LogLevel mask; while Handler is null, every message is discarded.
 */
using System;

namespace Nucleus.Logging {
    public static class LogManager {
        public static ILogHandler Handler = null;
        public static LogLevel LogLevel   = LogLevel.UpInfo;    

        public static void LogMessage(LogLevel level, LogContext context, string tag, string message, Exception ex = null) {
            // With the default UpInfo (0x0e), Debug (0x01) ANDs to 0 and is dropped, while Warning
            // (0x04) ANDs to 0x04 and is passed on.
            if(Handler != null && (level & LogLevel) > 0) {
                Handler.Log(level, context, tag, message, ex);
            }
        }

        public static Logger GetLogger(string tag) {
            return new Logger(tag);
        }
    }

    public interface ILogHandler {
        void Log(LogLevel logLevel, LogContext context, string tag, string message, Exception exception = null);
    }

    [Flags]
    public enum LogLevel {
        None    = 0x00,
        Debug   = 0x01,
        Info    = 0x02,
        Warning = 0x04,
        Error   = 0x08,
        
        UpDebug   = 0x0f,
        UpInfo    = 0x0e,
        UpWarning = 0x0c,
        All       = 0x0f
    }
}
