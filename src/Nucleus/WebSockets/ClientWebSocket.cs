/*
 * Wraps a web socket whose connection and opening handshake are made by the injected connector.
 * ConnectAsync must run first: it stores the connector's socket, records the server's extension
 * tokens in Options and sets CompressionMode from them. Receive, send and close then pass straight
 * to that socket; before it exists they throw InvalidOperationException and State reads None.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace Nucleus.WebSockets
{
    /// <summary>
    /// A client web socket whose connection is made by a connector.
    /// </summary>
    public class ClientWebSocket : IClientWebSocket
    {
        /// <summary>
        /// Extensions are separated by ',' and their parameters follow after ';', so splitting on
        /// both yields each extension name and each parameter as its own token.
        /// </summary>
        private static readonly char[] ExtensionSeparators = {';', ','};

        private readonly IWebSocketConnector _connector;
        private ExtWebSocket _webSocket;

        public ClientWebSocket(IWebSocketConnector connector)
        {
            _connector = connector;
        }

        public IClientWebSocketOptions Options { get; } = new ClientWebSocketOptions();

        public WebSocketCompressionMode CompressionMode { get; private set; }

        public WebSocketState State => _webSocket?.State ?? WebSocketState.None;

        public async Task ConnectAsync(Uri uri, CancellationToken cancellationToken)
        {
            var result = await _connector.Connect(uri, Options, cancellationToken).ConfigureAwait(false);
            _webSocket = result.WebSocket;

            // A null answer adds no tokens; "permessage-deflate; client_max_window_bits=10" adds
            // "permessage-deflate" and "client_max_window_bits=10", with the space trimmed away.
            foreach (var token in (result.Extensions ?? string.Empty).Split(ExtensionSeparators, StringSplitOptions.RemoveEmptyEntries))
                Options.NegotiatedExtensions.Add(token.Trim());
            CompressionMode = Options.NegotiatedExtensions.Contains("permessage-deflate") ? WebSocketCompressionMode.Negotiated : WebSocketCompressionMode.None;
        }

        public Task<ExtWebSocketReceiveResult> ExtReceiveAsync(ArraySegment<byte> buffer, CancellationToken cancellationToken) => Connected.ReceiveAsync(buffer, cancellationToken);

        public Task SendAsync(ArraySegment<byte> buffer, WebSocketMessageType messageType, bool endOfMessage, bool compressed, CancellationToken cancellationToken) =>
            Connected.SendAsync(buffer, messageType, endOfMessage, compressed, cancellationToken);

        public Task CloseOutputAsync(WebSocketCloseStatus closeStatus, string statusDescription, CancellationToken cancellationToken) =>
            Connected.CloseOutputAsync(closeStatus, statusDescription, cancellationToken);

        public void Dispose()
        {
            // Before ConnectAsync has stored a socket there is nothing to dispose and this does
            // nothing.
            _webSocket?.Dispose();
        }

        private ExtWebSocket Connected => _webSocket ?? throw new InvalidOperationException("Web socket is not connected");
    }
}
