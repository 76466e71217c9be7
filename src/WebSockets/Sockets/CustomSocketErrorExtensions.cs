using System.Net.Sockets;

namespace WebSockets.Sockets
{
    public static class CustomSocketErrorExtensions
    {
        public static CustomSocketError ToCustomSocketError(this SocketError socketError)
        {
            return (CustomSocketError) (int) socketError;
        }
    }
}
