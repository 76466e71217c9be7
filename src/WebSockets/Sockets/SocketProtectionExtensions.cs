/*
 * Converts between the library's SocketProtection flags and
 * System.Security.Authentication.SslProtocols, in both directions.
 */
using System;
using System.Security.Authentication;

namespace WebSockets.Sockets
{
    public static class SocketProtectionExtensions
    {
        public static SslProtocols ToSslProtocols(this SocketProtection enabledSocketProtection)
        {
            // Each of the three TLS flags that is fully present in the input adds its SslProtocols
            // counterpart, and all other bits are ignored. For example, Tls|Tls12 becomes
            // Tls|Tls12, and a value with none of the three flags gives 0, which is
            // SslProtocols.None.
            SslProtocols sslProtocols = 0;
            if ((enabledSocketProtection & SocketProtection.Tls) == SocketProtection.Tls)
            {
                sslProtocols |= SslProtocols.Tls;
            }

            if ((enabledSocketProtection & SocketProtection.Tls11) == SocketProtection.Tls11)
            {
                sslProtocols |= SslProtocols.Tls11;
            }

            if ((enabledSocketProtection & SocketProtection.Tls12) == SocketProtection.Tls12)
            {
                sslProtocols |= SslProtocols.Tls12;
            }

            return sslProtocols;
        }

        public static SocketProtection ToProtectionLevel(this SslProtocols sslProtocols)
        {
            // This direction accepts only single values. Combinations such as Tls|Tls12, or
            // protocols like Ssl3, throw ArgumentOutOfRangeException.
            switch (sslProtocols)
            {
                case SslProtocols.None:
                    return SocketProtection.Unprotected;
                case SslProtocols.Tls:
                    return SocketProtection.Tls;
                case SslProtocols.Tls11:
                    return SocketProtection.Tls11;
                case SslProtocols.Tls12:
                    return SocketProtection.Tls12;
                default:
                    throw new ArgumentOutOfRangeException(nameof(sslProtocols), sslProtocols, null);
            }
        }
    }
}
