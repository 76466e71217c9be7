/*
 * Provider that always returns a default ProxyInfo, meaning direct connections.
 */
using System;

namespace WebSockets
{
    public class NoProxyHttpProxyProvider : IHttpProxyProvider
    {
        public ProxyInfo GetProxyInfo(Uri destination)
        {
            return default(ProxyInfo);
        }
    }
}
