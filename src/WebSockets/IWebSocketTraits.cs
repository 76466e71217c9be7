/*
 * Two platform capability flags: proxy lookup and secure web socket support.
 */
namespace WebSockets
{
    public interface IWebSocketTraits
    {
        bool CanGetProxy { get; }

        bool IsSecureWebSocketSupported { get; }
    }
}
