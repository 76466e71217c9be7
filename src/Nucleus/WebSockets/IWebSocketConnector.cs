using System;
using System.Threading;
using System.Threading.Tasks;

namespace Nucleus.WebSockets
{
    /// <summary>
    /// Opens the connection, the proxy tunnel and TLS as needed, and makes the opening handshake.
    /// </summary>
    public interface IWebSocketConnector
    {
        Task<WebSocketConnectResult> Connect(Uri uri, IClientWebSocketOptions options, CancellationToken cancellationToken);
    }
}
