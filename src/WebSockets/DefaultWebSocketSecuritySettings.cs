/*
 * Supplies security settings that offer only TLS 1.2 for negotiation, through a read-only list
 * over one shared static array.
 */
using System.Collections.Generic;
using WebSockets.Sockets;

namespace WebSockets
{
    public class DefaultWebSocketSecuritySettings : IWebSocketSecuritySettings
    {
        private static readonly SocketProtection[] Protocols = { SocketProtection.Tls12 };

        public IReadOnlyList<SocketProtection> NegotiationProtocols => Protocols;
    }
}
