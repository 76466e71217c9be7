using System;
using System.Net;

namespace Nucleus.Transports
{
    /// <summary>
    /// Sends every destination through one fixed HTTP proxy; no host is ever bypassed.
    /// </summary>
    public class WebProxy : IWebProxy
    {
        private readonly Uri _proxyUri;

        public WebProxy(string host, int port)
        {
            // A port of -1 leaves the port out, so the http scheme default of 80 applies.
            _proxyUri = port == -1
                ? new Uri($"http://{host}")
                : new Uri($"http://{host}:{port}");
        }
        public ICredentials Credentials { get; set; }
        public Uri GetProxy(Uri destination) => _proxyUri;
        public bool IsBypassed(Uri host) => false;
    }
}
