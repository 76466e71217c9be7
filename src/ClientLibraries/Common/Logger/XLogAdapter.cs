/*
 * An ILogger that forwards each message to one XLog logger after converting the level.
 */
using ClientLibraries.Common.Extensions;
using XLog;

namespace ClientLibraries.Common.Logger
{
    public class XLogAdapter : ILogger
    {
        /// <summary>
        /// Static, so every instance writes through the same logger, named after this class.
        /// </summary>
        private static readonly XLog.Logger Logger = LogManager.Default.GetLogger(nameof(XLogAdapter));

        public void Log(LogLevel logLevel, string message)
        {
            Logger.Log(logLevel.ToXLogLevel(), message);
        }
    }
}
