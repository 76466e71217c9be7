/*
 * Proxy provider that returns the same proxy for every destination. The parameterless form returns
 * a default ProxyInfo, which means no proxy.
 */
using System;

namespace WebSockets
{
    public class HttpProxySettings : IHttpProxyProvider
    {
        private readonly ProxyInfo _proxyInfo;
        public HttpProxySettings(string host, int port)
        {
            _proxyInfo = new ProxyInfo(host, port);
        }

        public HttpProxySettings()
        {
            _proxyInfo = default(ProxyInfo);
        }

        public ProxyInfo GetProxyInfo(Uri destination)
        {
            return _proxyInfo;
        }
    }
}
