using System;

namespace WebSockets
{
    /// <summary>
    /// A null time span means no limit, or for PingInterval no pings.
    /// </summary>
    public interface IWebSocketMessageClientSettings
    {
        TimeSpan? ConnectTimeout { get; }
        TimeSpan? SendTimeout { get; }
        TimeSpan? DisconnectTimeout { get; }
        TimeSpan? PingInterval { get; }
        TimeSpan? PingSendTimeout { get; }
        TimeSpan? UnansweredPingTimeout { get; }
        bool AnswerPings { get; }
        bool GracefulClose { get; }
    }
}
