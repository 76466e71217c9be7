/*
 * Event data for a newly connected client, holding the client that raised it and the URI it
 * connected to, both read-only.
 */
using System;

namespace WebSockets
{
    public class WebSocketClientConnectedEventArgs : EventArgs
    {
        private readonly IWebSocketMessageClient _sender;
        private readonly Uri _uri;

        public WebSocketClientConnectedEventArgs(IWebSocketMessageClient sender, Uri uri)
        {
            _sender = sender;
            _uri = uri;
        }

        public IWebSocketMessageClient Sender { get { return _sender; } }
        public Uri Uri { get { return _uri; } }
    }
}
