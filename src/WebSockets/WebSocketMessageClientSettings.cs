/*
 * Holds the optional timeouts and ping behaviour for a WebSocket message client, with one shared
 * preset that bounds connecting, sending and disconnecting, answers pings and closes gracefully.
 */
using System;

namespace WebSockets
{
    public sealed class WebSocketMessageClientSettings : IWebSocketMessageClientSettings
    {
        /// <summary>
        /// The preset leaves PingInterval, PingSendTimeout and UnansweredPingTimeout null.
        /// </summary>
        public static readonly IWebSocketMessageClientSettings DefaultSettings = new WebSocketMessageClientSettings
        {
            ConnectTimeout = TimeSpan.FromSeconds(30),
            SendTimeout = TimeSpan.FromSeconds(30),
            DisconnectTimeout = TimeSpan.FromSeconds(5),
            AnswerPings = true,
            GracefulClose = true
        };

        public TimeSpan? ConnectTimeout { get; set; }
        public TimeSpan? SendTimeout { get; set; }
        public TimeSpan? DisconnectTimeout { get; set; }
        public TimeSpan? PingInterval { get; set; }
        public TimeSpan? PingSendTimeout { get; set; }
        public TimeSpan? UnansweredPingTimeout { get; set; }
        public bool AnswerPings { get; set; }
        public bool GracefulClose { get; set; }
    }
}
