using System.Threading.Tasks;

namespace WebSockets.Sockets
{
    /// <summary>
    /// A socket whose stream is encrypted once Authenticate has run over the connected
    /// underlying socket.
    /// </summary>
    public interface ISecureSocket : ISocket
    {
        SocketProtection NegotiationProtection { get; set; }

        SocketProtection? ActualProtocol { get; }

        ISocket UnderlyingSocket { get; }

        Task Authenticate(string targetHost);
    }
}
