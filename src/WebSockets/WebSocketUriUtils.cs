/*
 * Classifies the http, https, ws and wss schemes by kind and security in one lookup table. That
 * table answers whether a URI is secure and chooses the HTTP scheme when a URI is converted, while
 * WebSocket URIs are built directly from a host, port and secure flag.
 */
using System;
using System.Collections.Generic;

namespace WebSockets
{
    public static class WebSocketUriUtils
    {
        private struct UriInfo
        {
            public readonly UriType Type;
            public readonly UriSecurity Security;

            public UriInfo(UriType type, UriSecurity security)
            {
                Type = type;
                Security = security;
            }
        }

        private enum UriType
        {
            Http,
            WebSocket
        }

        private enum UriSecurity
        {
            NonSecure,
            Secure
        }

        /// <summary>
        /// Keys are lowercase, and Uri.Scheme is normalised to lowercase, so lookups match however
        /// the scheme was written.
        /// </summary>
        private static readonly Dictionary<string, UriInfo> UriTypes = new Dictionary<string, UriInfo>()
        {
            ["http"] = new UriInfo(UriType.Http, UriSecurity.NonSecure),
            ["https"] = new UriInfo(UriType.Http, UriSecurity.Secure),
            ["ws"] = new UriInfo(UriType.WebSocket, UriSecurity.NonSecure),
            ["wss"] = new UriInfo(UriType.WebSocket, UriSecurity.Secure)
        };

        public static bool IsSecureUri(Uri uri)
        {
            UriInfo info;
            // Only https and wss count as secure; any scheme missing from the table gives false.
            return UriTypes.TryGetValue(uri.Scheme, out info) && info.Security == UriSecurity.Secure;
        }

        public static Uri GetWebSocketUri(string host, int port, bool secure)
        {
            UriBuilder builder = new UriBuilder(secure ? "wss" : "ws", host, port);
            return builder.Uri;
        }

        /// <summary>
        /// Keeps host, port, path and query and swaps only the scheme: secure schemes become https,
        /// and everything else, including schemes not in the table, becomes http. Example: wss with
        /// port 9000 and path /chat becomes https with port 9000 and /chat.
        /// </summary>
        public static Uri GetHttpUri(Uri wsOrHttpUri)
        {
            UriBuilder builder = new UriBuilder(wsOrHttpUri);

            UriInfo info;
            if (UriTypes.TryGetValue(wsOrHttpUri.Scheme, out info))
            {
                switch (info.Security)
                {
                    case UriSecurity.NonSecure:
                        builder.Scheme = "http";
                        break;
                    case UriSecurity.Secure:
                        builder.Scheme = "https";
                        break;
                    default:
                        builder.Scheme = "http";
                        break;
                }
            }
            else
            {
                builder.Scheme = "http";
            }

            return builder.Uri;
        }
    }
}
