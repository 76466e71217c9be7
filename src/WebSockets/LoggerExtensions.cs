/*
 * Shorthand methods that pass a fixed LogLevel and an optional exception to ILogger.Log, so call
 * sites do not repeat the level.
 */
using System;

namespace WebSockets
{
    public static class LoggerExtensions
    {
        /// <summary>
        /// ex defaults to null, so a message can be logged without an exception.
        /// </summary>
        public static void Trace(this ILogger logger, string message, Exception ex = null)
        {
            logger.Log(LogLevel.Trace, message, ex);
        }

        public static void Debug(this ILogger logger, string message, Exception ex = null)
        {
            logger.Log(LogLevel.Debug, message, ex);
        }

        public static void Info(this ILogger logger, string message, Exception ex = null)
        {
            logger.Log(LogLevel.Info, message, ex);
        }

        public static void Warn(this ILogger logger, string message, Exception ex = null)
        {
            logger.Log(LogLevel.Warn, message, ex);
        }

        public static void Error(this ILogger logger, string message, Exception ex = null)
        {
            logger.Log(LogLevel.Error, message, ex);
        }

        public static void Fatal(this ILogger logger, string message, Exception ex = null)
        {
            logger.Log(LogLevel.Fatal, message, ex);
        }
    }
}
