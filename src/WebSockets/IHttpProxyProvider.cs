/*
 * Gives the proxy to use for a connection to a given destination.
 */
using System;

namespace WebSockets
{
    public interface IHttpProxyProvider
    {
        ProxyInfo GetProxyInfo(Uri destination);
    }
}
