/*
 * Creates message clients with default settings and new traits. Each client gets a delegate that
 * builds client web sockets on demand; the proxy overload captures the provider in that delegate,
 * so every socket it builds uses the provider.
 */
namespace WebSockets
{
    public static class WebSocketMessageClientFactory
    {
        public static IWebSocketMessageClient CreateWebSocketMessageClient()
        {
            return new WebSocketMessageClient(ClientWebSocketFactory.CreateClientWebSocket, WebSocketMessageClientSettings.DefaultSettings, new WebSocketTraits());
        }

        public static IWebSocketMessageClient CreateWebSocketMessageClient(IHttpProxyProvider proxyProvider)
        {
            return new WebSocketMessageClient(() => ClientWebSocketFactory.CreateClientWebSocket(proxyProvider), WebSocketMessageClientSettings.DefaultSettings, new WebSocketTraits());
        }
    }
}
