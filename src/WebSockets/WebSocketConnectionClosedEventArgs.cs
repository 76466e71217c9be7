/*
 * Event data describing why a WebSocket connection closed. Public static factories pick one of
 * four close reasons and pass the matching detail to a private constructor: nothing extra for a
 * client close, the close message for either handshake direction, or the exception for a failure.
 * The fields are read-only, so an instance never changes after creation, and ToString builds its
 * text from whichever detail the reason carries.
 */
using System;

namespace WebSockets
{
    public class WebSocketConnectionClosedEventArgs : EventArgs
    {
        private readonly IWebSocketMessageClient _sender;
        private readonly WebSocketException _exception;
        private readonly WebSocketMessage _closeMessage;
        private readonly CloseReason _closeReason;

        public static WebSocketConnectionClosedEventArgs ConnectionClosedByClient(IWebSocketMessageClient sender)
        {
            return new WebSocketConnectionClosedEventArgs(sender, CloseReason.ClientClosedConnection);
        }

        public static WebSocketConnectionClosedEventArgs ServerSentClosingHandshake(IWebSocketMessageClient sender, WebSocketMessage closeMessage)
        {
            return new WebSocketConnectionClosedEventArgs(sender, closeMessage, CloseReason.ClosingHandshakeReceived);
        }

        /// <summary>
        /// A null close message throws ArgumentNullException here, before any instance is created.
        /// </summary>
        public static WebSocketConnectionClosedEventArgs ClientSentClosingHandshake(IWebSocketMessageClient sender, WebSocketMessage closeMessage)
        {
            if (closeMessage == null) { throw new ArgumentNullException(nameof(closeMessage)); }
            return new WebSocketConnectionClosedEventArgs(sender, closeMessage, CloseReason.ClosingHandshakeSent);
        }

        /// <summary>
        /// Only this factory sets Exception; a null exception throws before an instance is built,
        /// and every other reason leaves Exception null.
        /// </summary>
        public static WebSocketConnectionClosedEventArgs ConnectionFailed(IWebSocketMessageClient sender, WebSocketException exception)
        {
            if (exception == null) { throw new ArgumentNullException(nameof(exception)); }
            return new WebSocketConnectionClosedEventArgs(sender, exception);
        }

        /// <summary>
        /// Base constructor for reasons that carry no exception; the close message stays null
        /// unless the overload below chains here and then fills it.
        /// </summary>
        private WebSocketConnectionClosedEventArgs(IWebSocketMessageClient sender, CloseReason closeReason)
        {
            _sender = sender;
            _closeReason = closeReason;
        }

        private WebSocketConnectionClosedEventArgs(IWebSocketMessageClient sender, WebSocketMessage closeMessage, CloseReason closeReason)
            : this(sender, closeReason)
        {
            _closeMessage = closeMessage;
        }

        /// <summary>
        /// Does not chain to the other constructors and fixes the reason to ConnectionFailed, so
        /// CloseMessage stays null for this case.
        /// </summary>
        private WebSocketConnectionClosedEventArgs(IWebSocketMessageClient sender, WebSocketException exception)
        {
            _sender = sender;
            _exception = exception;
            _closeReason = CloseReason.ConnectionFailed;
        }

        public IWebSocketMessageClient Sender { get { return _sender; } }

        public WebSocketException Exception { get { return _exception; } }

        public WebSocketMessage CloseMessage { get { return _closeMessage; } }

        public CloseReason Reason { get { return _closeReason; } }

        /// <summary>
        /// Each known reason gets its own fixed prefix plus the detail that reason stores; an enum
        /// value not listed falls back to the default object text.
        /// </summary>
        public override string ToString()
        {
            switch (_closeReason)
            {
                case CloseReason.ClientClosedConnection:
                    return $"WebSocket Connection Closed: Reason: Client closed connection";
                case CloseReason.ClosingHandshakeReceived:
                    return $"WebSocket Connection Closed: Reason: Server sent closing handshake, Reason Text: { _closeMessage.GetReasonText() }, Close status: { _closeMessage.CloseStatus.ToCloseStatusString() }";
                case CloseReason.ClosingHandshakeSent:
                    return $"WebSocket Connection Closed: Reason: Client sent closing handshake, Reason Text: { _closeMessage.GetReasonText() }, Close status: { _closeMessage.CloseStatus.ToCloseStatusString() }";
                case CloseReason.ConnectionFailed:
                    // The null-conditional turns a missing exception into empty detail text
                    // instead of throwing.
                    return $"WebSocket Connection Closed: Reason: Connection Failed, Exception: { _exception?.ToString() }";
                default:
                    return base.ToString();
            }
        }
    }


}
