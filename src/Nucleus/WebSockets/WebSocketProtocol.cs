using System;
using System.IO;

namespace Nucleus.WebSockets
{
    public static class WebSocketProtocol
    {
        /// <summary>
        /// A web socket over a stream on which the opening handshake is done. The extension is
        /// the negotiated Sec-WebSocket-Extensions value; compressed frames are allowed only
        /// when it includes permessage-deflate.
        /// </summary>
        public static ExtWebSocket CreateFromStream(Stream stream, bool isServer, string subProtocol, string extension, TimeSpan keepAliveInterval)
        {
            var deflate = extension != null && extension.IndexOf("permessage-deflate", StringComparison.OrdinalIgnoreCase) >= 0;
            return new ExtWebSocket(stream, isServer, subProtocol, deflate, keepAliveInterval);
        }
    }
}
