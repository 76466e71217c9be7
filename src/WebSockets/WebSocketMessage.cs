/*
 * Read-only WebSocket message value: text messages keep a string, while binary, ping, pong and
 * close messages keep a byte segment, and close messages also keep an optional status.
 * Construction goes through static factories, which turn null byte arrays into an empty payload
 * for ping, pong and close and route everything to three private constructors. The payload
 * accessors throw InvalidOperationException when asked for the form the message type does not
 * hold, and ToString summarises whichever form is present.
 */
using System;
using System.Text;

namespace WebSockets
{
    public sealed class WebSocketMessage
    {
        private readonly WebSocketMessageType _messageType;
        private readonly WebSocketCloseStatus? _closeStatus;
        private readonly string _textPayload;
        /// <summary>
        /// Refers to the caller's array rather than a copy of its bytes, so later writes to that
        /// array show through this message.
        /// </summary>
        private readonly ArraySegment<byte> _binaryPayload;

        private static readonly byte[] EmptyBytes = new byte[0];
        /// <summary>
        /// Shared empty segment used by EmptyBinaryMessage; EmptyIfNull wraps the same EmptyBytes
        /// array.
        /// </summary>
        private static readonly ArraySegment<byte> EmptyPayload = new ArraySegment<byte>(EmptyBytes);

        /// <summary>
        /// Only text messages use this constructor; a null string throws ArgumentNullException.
        /// </summary>
        private WebSocketMessage(string textPayload)
        {
            if (textPayload == null) { throw new ArgumentNullException(nameof(textPayload)); }

            _messageType = WebSocketMessageType.Text;
            _textPayload = textPayload;
        }

        /// <summary>
        /// A default segment, whose Array is null, is rejected with ArgumentException before the
        /// type is stored.
        /// </summary>
        private WebSocketMessage(ArraySegment<byte> binaryPayload, WebSocketMessageType messageType)
        {
            if (binaryPayload.Array == null) { throw new ArgumentException("Payload array is null", nameof(binaryPayload)); }
            _messageType = messageType;
            if (messageType == WebSocketMessageType.Text)
            {
                _textPayload = Encoding.UTF8.GetString(_binaryPayload.Array, binaryPayload.Offset, binaryPayload.Count);
            }
            else
            {
                _binaryPayload = binaryPayload;
            }
        }

        /// <summary>
        /// Close messages keep their reason bytes as the binary payload; the status may be null,
        /// meaning no status is given.
        /// </summary>
        private WebSocketMessage(WebSocketCloseStatus? closeStatus, ArraySegment<byte> reasonPayload)
        {
            _messageType = WebSocketMessageType.Close;
            _closeStatus = closeStatus;
            _binaryPayload = reasonPayload;
        }

        /// <summary>
        /// Maps a null array to the shared empty array so that optional payload parameters give an
        /// empty segment instead of making the ArraySegment constructor throw.
        /// </summary>
        private static ArraySegment<byte> EmptyIfNull(byte[] bytes)
        {
            return new ArraySegment<byte>(bytes ?? EmptyBytes);
        }

        public static WebSocketMessage PingMessage(byte[] binaryPayload = null)
        {
            return PingMessage(EmptyIfNull(binaryPayload));
        }

        public static WebSocketMessage PingMessage(ArraySegment<byte> binaryPayload)
        {
            return new WebSocketMessage(binaryPayload, WebSocketMessageType.Ping);
        }

        public static WebSocketMessage PongMessage(byte[] binaryPayload = null)
        {
            return PongMessage(EmptyIfNull(binaryPayload));
        }

        public static WebSocketMessage PongMessage(ArraySegment<byte> binaryPayload)
        {
            return new WebSocketMessage(binaryPayload, WebSocketMessageType.Pong);
        }

        public static WebSocketMessage EmptyBinaryMessage()
        {
            return BinaryMessage(EmptyPayload);
        }

        public static WebSocketMessage BinaryMessage(ArraySegment<byte> payload)
        {
            return new WebSocketMessage(payload, WebSocketMessageType.Binary);
        }

        /// <summary>
        /// Unlike the ping, pong and close overloads, a null array is not replaced here, so the
        /// ArraySegment constructor throws ArgumentNullException for it.
        /// </summary>
        public static WebSocketMessage BinaryMessage(byte[] payload)
        {
            return BinaryMessage(new ArraySegment<byte>(payload));
        }

        /// <summary>
        /// Decodes the bytes as UTF-8 at once; an ArgumentException raised while decoding
        /// (ArgumentNullException included, since it derives from it) is rethrown as
        /// WebSocketDataNotConsistentException carrying the same message.
        /// </summary>
        public static WebSocketMessage TextMessage(ArraySegment<byte> stringBytes)
        {
            try
            {
                return new WebSocketMessage(Encoding.UTF8.GetString(stringBytes.Array, stringBytes.Offset, stringBytes.Count));
            }
            catch (ArgumentException argumentException)
            {
                throw new WebSocketDataNotConsistentException(argumentException.Message);
            }
        }

        public static WebSocketMessage TextMessage(string text)
        {
            return new WebSocketMessage(text);
        }

        public static WebSocketMessage TextMessage(byte[] stringBytes)
        {
            return TextMessage(new ArraySegment<byte>(stringBytes));
        }

        public static WebSocketMessage EmptyTextMessage()
        {
            return TextMessage(String.Empty);
        }

        public static WebSocketMessage CloseMessage(WebSocketCloseStatus? status, ArraySegment<byte> reasonPayload)
        {
            return new WebSocketMessage(status, reasonPayload);
        }

        public static WebSocketMessage CloseMessage(WebSocketCloseStatus? status, byte[] reasonPayload = null)
        {
            return CloseMessage(status, EmptyIfNull(reasonPayload));
        }

        /// <summary>
        /// Resolves to the byte-array overload with a null status and a null reason, giving a close
        /// message with no status and an empty payload.
        /// </summary>
        public static WebSocketMessage CloseMessage()
        {
            return CloseMessage(null);
        }

        public WebSocketMessageType Type { get { return _messageType; } }
        public bool IsTextMessage { get { return _messageType == WebSocketMessageType.Text; } }

        public WebSocketCloseStatus? CloseStatus { get { return _closeStatus; } }

        public ArraySegment<byte> BinaryPayload
        {
            get
            {
                // Close, ping, pong and binary messages all return their segment here; only text
                // messages throw.
                if (this.IsTextMessage) { throw new InvalidOperationException("No binary payload on text message"); }
                return _binaryPayload;
            }
        }

        public string TextPayload
        {
            get
            {
                if (!this.IsTextMessage) { throw new InvalidOperationException("No text payload on non-text message"); }
                return _textPayload;
            }
        }

        public override string ToString()
        {
            if (this.IsTextMessage)
            {
                return "TextMessage: [Text = \"" + this.TextPayload + "\"]";
            }
            else
            {
                int binaryPayloadCount = this.BinaryPayload.Count;
                // Payloads of at most 128 bytes are shown as base64 and longer ones as a
                // placeholder, while the real length is always printed. Example: a 200-byte ping
                // gives "PingMessage: [Payload (Base64) = (too long), Payload Length = 200]".
                string payload = binaryPayloadCount <= 128
                    ? Convert.ToBase64String(this.BinaryPayload.Array, this.BinaryPayload.Offset, this.BinaryPayload.Count)
                    : "(too long)";

                if (this.Type == WebSocketMessageType.Close)
                {
                    // A null close status prints as empty text, since a nullable without a value
                    // converts to an empty string.
                    return $"{this.Type.ToString()}Message: [Close Status = {this.CloseStatus.ToString()}, Payload = {payload}, Payload Length = {binaryPayloadCount.ToString()}]";
                }
                else
                {
                    return $"{this.Type.ToString()}Message: [Payload (Base64) = {payload}, Payload Length = {binaryPayloadCount.ToString()}]";
                }
            }
        }
    }
}
