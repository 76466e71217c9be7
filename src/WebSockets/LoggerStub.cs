/*
 * Default logger from LogManager; it stores its tag and discards every message.
 */
using System;

namespace WebSockets
{
    internal class LoggerStub : ILogger
    {
        #region Implementation of ILogger

        public string Tag { get; set; }

        public void Log(LogLevel logLevel, string message, Exception ex)
        {
        }

        #endregion
    }
}
