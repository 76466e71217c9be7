using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Nucleus.WebSockets
{
    public interface IClientWebSocketOptions
    {
        CookieContainer Cookies { get; set; }

        /// <summary>
        /// Zero sends no keep-alive pings.
        /// </summary>
        TimeSpan KeepAliveInterval { get; set; }

        IWebProxy Proxy { get; set; }

        X509CertificateCollection ClientCertificates { get; }

        IReadOnlyList<string> SubProtocols { get; }

        /// <summary>
        /// Extension and parameter tokens offered in Sec-WebSocket-Extensions, in order.
        /// </summary>
        IReadOnlyList<string> Extensions { get; }

        /// <summary>
        /// The extension and parameter tokens the server answered with.
        /// </summary>
        ICollection<string> NegotiatedExtensions { get; }

        void AddSubProtocol(string subProtocol);

        void AddExtension(string extension);
    }
}
