using System.Collections.Generic;
using WebSockets.Sockets;

namespace WebSockets
{
    public interface IWebSocketSecuritySettings
    {
        /// <summary>
        /// Tried in order until one protocol can be negotiated with the server.
        /// </summary>
        IReadOnlyList<SocketProtection> NegotiationProtocols { get; }
    }
}
