using System;

namespace WebSockets.Sockets
{
    [Flags]
    public enum SocketProtection
    {
        None = 0,
        Unprotected = None,
        Tls = 1,
        Tls11 = 2,
        Tls12 = 4
    }
}
