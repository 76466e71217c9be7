/*
 * Holds client web socket options; subprotocols and extensions can only be added, never removed,
 * and are exposed as read-only lists.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Nucleus.WebSockets
{
    public class ClientWebSocketOptions : IClientWebSocketOptions
    {
        /// <summary>
        /// The lists keep the order in which items were added and allow duplicates.
        /// </summary>
        private readonly List<string> _subProtocols = new List<string>();
        private readonly List<string> _extensions = new List<string>();

        public CookieContainer Cookies { get; set; }

        public TimeSpan KeepAliveInterval { get; set; }

        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// Created empty and never replaced; callers add certificates to the same collection.
        /// </summary>
        public X509CertificateCollection ClientCertificates { get; } = new X509CertificateCollection();

        public IReadOnlyList<string> SubProtocols => _subProtocols;

        public IReadOnlyList<string> Extensions => _extensions;

        /// <summary>
        /// A case-insensitive set, so adding a name that differs only in case leaves a single
        /// entry.
        /// </summary>
        public ICollection<string> NegotiatedExtensions { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public void AddSubProtocol(string subProtocol)
        {
            _subProtocols.Add(subProtocol);
        }

        public void AddExtension(string extension)
        {
            _extensions.Add(extension);
        }
    }
}
