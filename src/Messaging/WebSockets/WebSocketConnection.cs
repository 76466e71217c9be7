/*
 * Adapts a web socket message client to the messaging connection contract. Each call is passed on,
 * and any WebSocketException it throws is rethrown as MessagingException with the original as the
 * inner exception. The client's connected and closed events are forwarded, and each close is
 * converted to MessagingDisconnectedEventArgs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WebSockets;

namespace Messaging.WebSockets
{
    /// <summary>
    /// The messaging connection over a web socket message client; web socket errors come out as
    /// MessagingException, and a failed connection closes as not graceful.
    /// </summary>
    public class WebSocketConnection : IConnection<WebSocketConnectData, WebSocketDisconnectData>, IWebSocketConnection
    {
        private readonly IWebSocketMessageClient _client;
        /// <summary>
        /// Remembered by ConnectAsync so that ReconnectAsync can repeat it; until the first connect
        /// it holds the default value, with a null Uri.
        /// </summary>
        private WebSocketConnectData _lastConnectData;

        public WebSocketConnection(IWebSocketMessageClient client)
        {
            _client = client;
            _client.Connected += (_, __) => Connected();
            _client.ConnectionClosed += OnClientConnectionClosed;
        }

        public event Action Connected = () => { };

        public event Action<MessagingDisconnectedEventArgs> ConnectionClosed = _ => { };

        public bool IsConnected => _client.IsConnected;

        /// <summary>
        /// Its headers go into the opening handshake.
        /// </summary>
        public IAdditionalDataProvider AdditionalDataProvider { get; set; } = new NoAdditionalData();

        public async Task ConnectAsync(WebSocketConnectData connectData, CancellationToken cancellationToken)
        {
            // Saved before the attempt, so a reconnect repeats even a connect that failed.
            _lastConnectData = connectData;
            try
            {
                // The provider's headers are read at every attempt, so replacing the provider
                // changes the next connect or reconnect.
                await _client.ConnectAsync(connectData.Uri, AdditionalDataProvider.AdditionalHeaders, cancellationToken);
            }
            catch (WebSocketException e)
            {
                // Only WebSocketException is wrapped; other exceptions, cancellation included,
                // reach the caller unchanged.
                throw new MessagingException("Web socket connect failed: " + e.Message, e);
            }
        }

        public Task ReconnectAsync(CancellationToken cancellationToken)
        {
            // Goes through ConnectAsync, so the data is stored again and errors are wrapped the
            // same way.
            return ConnectAsync(_lastConnectData, cancellationToken);
        }

        public async Task DisconnectAsync(WebSocketDisconnectData disconnectData, CancellationToken cancellationToken)
        {
            try
            {
                await _client.DisconnectAsync(disconnectData.CloseStatus, disconnectData.Reason, cancellationToken);
            }
            catch (WebSocketException e)
            {
                throw new MessagingException("Web socket disconnect failed: " + e.Message, e);
            }
        }

        /// <summary>
        /// The client closes at once, so this always finishes synchronously.
        /// </summary>
        public bool Close()
        {
            _client.Close();
            return true;
        }

        public async Task SendTextMessageAsync(string text, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await _client.SendMessageAsync(WebSocketMessage.TextMessage(text), cancellationToken);
            }
            catch (WebSocketException e)
            {
                throw new MessagingException("Web socket send failed: " + e.Message, e);
            }
        }

        private void OnClientConnectionClosed(object sender, WebSocketConnectionClosedEventArgs e)
        {
            // Only a ConnectionFailed close carries the client's exception; any other reason
            // produces args without one.
            ConnectionClosed(e.Reason == CloseReason.ConnectionFailed
                ? new MessagingDisconnectedEventArgs(this, e.Exception)
                : new MessagingDisconnectedEventArgs(this));
        }
    }
}
