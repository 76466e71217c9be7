/*
 * Adapts any delegate to ILogger, so a caller can route log calls to its own sink without writing
 * a class.
 */
using System;

namespace ClientLibraries.Common.Logger
{
    public class LoggerDecorator : ILogger
    {
        private readonly Action<LogLevel, string> logAction;

        public LoggerDecorator(Action<LogLevel, string> logAction)
        {
            this.logAction = logAction;
        }

        public void Log(LogLevel logLevel, string message)
        {
            logAction.Invoke(logLevel, message);
        }
    }
}
