/*
 * Builds client web sockets that all share one static socket factory and one security settings
 * object. The overloads differ only in whether HTTP clients get a proxy provider and where random
 * values come from. Each client receives delegates instead of instances, and every call of those
 * delegates makes a new HTTP client or random object.
 */
using System;
using WebSockets.Sockets;

namespace WebSockets
{
    public static class ClientWebSocketFactory
    {
        private static readonly ISocketFactory SocketFactory = new SocketFactory();
        private static readonly IWebSocketSecuritySettings SecuritySettings = new DefaultWebSocketSecuritySettings();

        /// <summary>
        /// When secure is true, a TLS socket is layered over an insecure socket taken from the
        /// shared factory; otherwise a plain CustomSocket is returned.
        /// </summary>
        private static ISocket CreateSocket(bool secure)
        {
            if (secure)
            {
                return new CustomSecureSocket(SocketFactory);
            }

            return new CustomSocket();
        }

        public static IClientWebSocket CreateClientWebSocket()
        {
            return new ClientWebSocket(SHA1.CreateSHA1Hash, () => new CustomHttpClient(SocketFactory), () => new SimpleWebSocketRandom(), SecuritySettings);
        }

        public static IClientWebSocket CreateClientWebSocket(IHttpProxyProvider proxyProvider)
        {
            return new ClientWebSocket(SHA1.CreateSHA1Hash, () => new CustomHttpClient(SocketFactory, proxyProvider), () => new SimpleWebSocketRandom(), SecuritySettings);
        }

        /// <summary>
        /// The caller's randomFactory is passed on as given, in place of the default that makes a
        /// new SimpleWebSocketRandom each time.
        /// </summary>
        public static IClientWebSocket CreateClientWebSocket(IHttpProxyProvider proxyProvider, Func<IWebSocketRandom> randomFactory)
        {
            return new ClientWebSocket(SHA1.CreateSHA1Hash, () => new CustomHttpClient(SocketFactory, proxyProvider), randomFactory, SecuritySettings);
        }
    }
}
