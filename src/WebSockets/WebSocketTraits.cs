/*
 * Reports that proxy lookup and secure web sockets are both supported.
 */
namespace WebSockets
{
    public class WebSocketTraits : IWebSocketTraits
    {
        public bool CanGetProxy => true;

        public bool IsSecureWebSocketSupported => true;
    }
}
