/*
 * Maps the library's own log levels to the XLog levels of the same name, one for one, so callers
 * can log through XLog without depending on its enum.
 */
using System;
using ClientLibraries.Common.Logger;
using LogLevel = ClientLibraries.Common.Logger.LogLevel;

namespace ClientLibraries.Common.Extensions
{
    public static class LogLevelExtensions
    {
        public static XLog.LogLevel ToXLogLevel(this LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Info: return XLog.LogLevel.Info;
                case LogLevel.Trace: return XLog.LogLevel.Trace;
                case LogLevel.Debug: return XLog.LogLevel.Debug;
                case LogLevel.Warn: return XLog.LogLevel.Warn;
                case LogLevel.Error: return XLog.LogLevel.Error;
                case LogLevel.Fatal: return XLog.LogLevel.Fatal;
                // Reached only by values outside the six defined members, such as an integer cast
                // to LogLevel.
                default:
                    throw new InvalidOperationException($"Unsupported LogLevel: {logLevel}");
            }
        }
    }
}
