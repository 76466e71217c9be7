/*
 * Reads websocket client timeouts and flags from the dynamic config once, at construction, and
 * exposes them as read-only values. An existing instance does not pick up later config changes,
 * and the module registers it as a single instance.
 */
using System;
using Slots.Common.Config;

namespace BrivaRix.Common.BootstrapperModules
{
    public sealed class LantavexWebSocketMessageClientSettings : WebSockets.IWebSocketMessageClientSettings
    {
        /// <summary>
        /// Minutes, seconds and milliseconds: for example, "01:30.250" is read as 1 minute 30.25
        /// seconds.
        /// </summary>
        private const string TimeSpanFormat = @"mm\:ss\.fff";
        
        public LantavexWebSocketMessageClientSettings(DynamicConfig dynamicConfig)
        {
            ConnectTimeout = dynamicConfig.TryGetTimeSpan("websockets:connect_timeout", TimeSpanFormat);
            SendTimeout = dynamicConfig.TryGetTimeSpan("websockets:send_timeout", TimeSpanFormat);
            DisconnectTimeout = dynamicConfig.TryGetTimeSpan("websockets:disconnect_timeout", TimeSpanFormat);
            PingInterval = dynamicConfig.TryGetTimeSpan("websockets:ping_interval", TimeSpanFormat);
            PingSendTimeout = dynamicConfig.TryGetTimeSpan("websockets:ping_timeout", TimeSpanFormat);
            UnansweredPingTimeout = dynamicConfig.TryGetTimeSpan("websockets:unanswered_ping_timeout", TimeSpanFormat);
            // Unlike the nullable timeouts, the two flags are read with GetValue<bool> and stored
            // as plain bools.
            AnswerPings = dynamicConfig.GetValue<bool>("websockets:answer_pings");
            GracefulClose = dynamicConfig.GetValue<bool>("websockets:graceful_close");
        }
        
        public TimeSpan? ConnectTimeout { get; }
        public TimeSpan? SendTimeout { get; }
        public TimeSpan? DisconnectTimeout { get; }
        public TimeSpan? PingInterval { get; }
        public TimeSpan? PingSendTimeout { get; }
        public TimeSpan? UnansweredPingTimeout { get; }
        public bool AnswerPings { get; }
        public bool GracefulClose { get; }
    }
}
