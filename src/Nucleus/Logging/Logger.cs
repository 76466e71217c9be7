/*
 * Binds a fixed tag so callers log at one level per method; each method forwards to
 * LogManager.LogMessage, which applies the global level mask and handler.
 */
using System;

namespace Nucleus.Logging {
    public class Logger {
        private readonly string _tag;

        /// <summary>
        /// Internal, so code outside the assembly gets instances through LogManager.GetLogger,
        /// which creates a new Logger on every call.
        /// </summary>
        internal Logger(string tag) {
            _tag = tag;
        }

        public void Info(LogContext context, string message, Exception ex = null) {
            LogManager.LogMessage(LogLevel.Info, context, _tag, message, ex);
        }

        public void Warn(LogContext context, string message, Exception ex = null) {
            LogManager.LogMessage(LogLevel.Warning, context, _tag, message, ex);
        }

        public void Error(LogContext context, string message, Exception ex = null) {
            LogManager.LogMessage(LogLevel.Error, context, _tag, message, ex);
        }

        public void Debug(LogContext context, string message, Exception ex = null) {
            LogManager.LogMessage(LogLevel.Debug, context, _tag, message, ex);
        }
    }
}
