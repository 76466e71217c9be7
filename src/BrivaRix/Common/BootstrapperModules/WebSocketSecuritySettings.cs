/*
 * Supplies the websocket library with a fixed list of socket protections to negotiate: TLS 1.2,
 * TLS 1.1 and TLS, in that order.
 */
using System.Collections.Generic;
using WebSockets.Sockets;

namespace BrivaRix.Common.BootstrapperModules
{
    public sealed class WebSocketSecuritySettings : WebSockets.IWebSocketSecuritySettings
    {
        private readonly IReadOnlyList<SocketProtection> _negotiationProtocols;

        public IReadOnlyList<SocketProtection> NegotiationProtocols => _negotiationProtocols;

        public WebSocketSecuritySettings()
        {
            // Built once per instance and exposed only as IReadOnlyList.
            _negotiationProtocols = new List<SocketProtection>
            {
                SocketProtection.Tls12,
                SocketProtection.Tls11,
                SocketProtection.Tls
            };
        }
    }
}
