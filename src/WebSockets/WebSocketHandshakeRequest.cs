using System;
using System.Collections.Generic;

namespace WebSockets
{
    /// <summary>
    /// The opening handshake GET of RFC 6455, section 4.1. Additional headers are added after the
    /// standard ones, and a Sec-WebSocket-Protocol among them names the requested subprotocols.
    /// </summary>
    public sealed class WebSocketHandshakeRequest : HttpGetRequest
    {
        private const int KeyLength = 16;
        private static readonly string[] NoProtocols = new string[0];

        private byte[] _randomKeyBytes;

        public WebSocketHandshakeRequest(Uri requestUri, IReadOnlyDictionary<string, string> additionalHeaders) : base(requestUri)
        {
            Headers["Upgrade"] = "websocket";
            Headers["Connection"] = "Upgrade";
            Headers["Sec-WebSocket-Version"] = "13";

            foreach (var header in additionalHeaders)
                Headers[header.Key] = header.Value;
        }

        public byte[] RandomKeyBytes
        {
            get { return _randomKeyBytes; }
            set
            {
                _randomKeyBytes = value;
                Headers["Sec-WebSocket-Key"] = value == null ? null : Convert.ToBase64String(value);
            }
        }

        public string EncodedKey => Headers["Sec-WebSocket-Key"];

        public string[] Protocols
        {
            get
            {
                var protocols = Headers[WebSocketHandshakeConstants.ProtocolHeaderName];
                return string.IsNullOrEmpty(protocols) ? NoProtocols : protocols.Split(WebSocketHandshakeConstants.ProtocolSeparators);
            }
        }

        public void ValidateHandshakeRequest()
        {
            if (_randomKeyBytes == null || _randomKeyBytes.Length != KeyLength)
                throw new WebSocketException("Sec-WebSocket-Key must be made of " + KeyLength + " random bytes");
        }
    }
}
