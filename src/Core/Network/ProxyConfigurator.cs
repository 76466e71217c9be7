using System;
using System.Net;
using System.Net.Http;

namespace Core.Network
{
    /// <summary>
    /// Sets the proxy every new HttpClient uses by default to the device's proxy, at construction
    /// and on each change; no device proxy means direct connections.
    /// </summary>
    public class ProxyConfigurator : IProxyConfigurator
    {
        private readonly IProxyStatusMonitor _proxyStatusMonitor;

        public ProxyConfigurator(IProxyStatusMonitor proxyStatusMonitor)
        {
            _proxyStatusMonitor = proxyStatusMonitor;
            _proxyStatusMonitor.ProxyChanged += Apply;
            Apply();
        }

        private void Apply()
        {
            var address = _proxyStatusMonitor.ProxyAddress;
            HttpClient.DefaultProxy = address == null
                ? new WebProxy()
                : new WebProxy(new Uri("http://" + address));
        }
    }
}
