using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace WebSockets
{
    /// <summary>
    /// Message level web socket client: whole messages in and out, pings and the closing
    /// handshake handled inside.
    /// </summary>
    public interface IWebSocketMessageClient : IDisposable
    {
        event EventHandler<WebSocketClientConnectedEventArgs> Connected;

        /// <summary>
        /// Raised once for each connection that was opened.
        /// </summary>
        event EventHandler<WebSocketConnectionClosedEventArgs> ConnectionClosed;

        event Action<IWebSocketMessageClient, WebSocketMessage> MessageReceived;

        bool IsConnected { get; }

        Task ConnectAsync(Uri uri, IReadOnlyDictionary<string, string> additionalHeaders, CancellationToken cancellationToken = default(CancellationToken));

        Task SendMessageAsync(WebSocketMessage message, CancellationToken cancellationToken = default(CancellationToken));

        Task DisconnectAsync(WebSocketCloseStatus? closeStatus, string reason, CancellationToken cancellationToken = default(CancellationToken));

        void Close();
    }
}
