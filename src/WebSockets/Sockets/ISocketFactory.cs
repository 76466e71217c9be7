namespace WebSockets.Sockets
{
    public interface ISocketFactory
    {
        ISecureSocket GetSecureSocket(SocketProtection socketProtection);

        ISocket GetInsecureSocket();
    }
}
