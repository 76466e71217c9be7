/*
 * Adapts the websocket library's logger interface to XLog. Each instance wraps an XLog logger for
 * one tag and translates the library's log level before forwarding the message and exception.
 */
using System;
using System.Collections.Generic;
using XLog;

namespace BrivaRix.Common.BootstrapperModules
{
    public sealed class WebSocketXLogTarget : WebSockets.ILogger
    {
        private readonly Logger _log;
        private const LogLevel DefaultLogLevel = LogLevel.Warn;
        /// <summary>
        /// Static and only read after initialization, so all instances share one table.
        /// </summary>
        private static readonly Dictionary<WebSockets.LogLevel, LogLevel> LevelMappings =
            new Dictionary<WebSockets.LogLevel, LogLevel>
            {
                {WebSockets.LogLevel.Warn, LogLevel.Warn},
                {WebSockets.LogLevel.Info, LogLevel.Info},
                {WebSockets.LogLevel.Trace, LogLevel.Trace},
                {WebSockets.LogLevel.Debug, LogLevel.Debug},
                {WebSockets.LogLevel.Error, LogLevel.Error},
                {WebSockets.LogLevel.Fatal, LogLevel.Fatal}
            };

        public string Tag => _log.Tag;

        public WebSocketXLogTarget(string tag)
        {
            _log = LogManager.Default.GetLogger(tag);
        }

        public void Log(WebSockets.LogLevel logLevel, string message, Exception ex)
        {
            _log.Log(MapLevel(logLevel), message, ex);
        }

        /// <summary>
        /// A level missing from LevelMappings falls back to Warn rather than failing the lookup.
        /// </summary>
        private static LogLevel MapLevel(WebSockets.LogLevel level) => LevelMappings.TryGetValue(level, out var result) ? result : DefaultLogLevel;
    }
}
