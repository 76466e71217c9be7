/*
 * Carries the URI to connect to; its default value leaves Uri null.
 */
using System;

namespace Messaging.WebSockets
{
    public struct WebSocketConnectData
    {
        public readonly Uri Uri;

        public WebSocketConnectData(Uri uri)
        {
            Uri = uri;
        }
    }
}
