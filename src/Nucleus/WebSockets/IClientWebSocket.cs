/*
 * Declares the client web socket contract: set Options, call ConnectAsync, then exchange data
 * through ExtReceiveAsync and SendAsync, and finish with CloseOutputAsync and Dispose. SendAsync
 * takes a per-call compressed flag beside the message type and end-of-message flag. A web socket
 * state and a compression mode can be read at any time.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace Nucleus.WebSockets
{
    public interface IClientWebSocket : IDisposable
    {
        /// <summary>
        /// Set before ConnectAsync; NegotiatedExtensions is filled in by it.
        /// </summary>
        IClientWebSocketOptions Options { get; }

        WebSocketCompressionMode CompressionMode { get; }

        WebSocketState State { get; }

        Task ConnectAsync(Uri uri, CancellationToken cancellationToken);

        Task<ExtWebSocketReceiveResult> ExtReceiveAsync(ArraySegment<byte> buffer, CancellationToken cancellationToken);

        Task SendAsync(ArraySegment<byte> buffer, WebSocketMessageType messageType, bool endOfMessage, bool compressed, CancellationToken cancellationToken);

        Task CloseOutputAsync(WebSocketCloseStatus closeStatus, string statusDescription, CancellationToken cancellationToken);
    }
}
