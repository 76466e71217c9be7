/*
 * Creates sockets: a plain CustomSocket for insecure use, or a CustomSecureSocket given this
 * factory and the requested protection.
 */
using WebSockets.Sockets;

namespace WebSockets.Sockets {
    public class SocketFactory : ISocketFactory {
        public ISecureSocket GetSecureSocket(SocketProtection socketProtection)
        {
            return new CustomSecureSocket(this) { NegotiationProtection = socketProtection };
        }

        public ISocket GetInsecureSocket()
        {
            return new CustomSocket();
        }
    }
}
