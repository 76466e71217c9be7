/*
 * Builds the description of a transport connection. Each With method sets the transport type,
 * sub-protocols, server transport settings or proxy, and returns the same instance for chaining.
 * GetUri builds the URI from the endpoint and the current values each time it is called.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Nucleus.Dto;
using Nucleus.Endpoint;

namespace Nucleus.Transports
{
    public class TransportRequest
    {
        private readonly IConnectionEndpoint _endpoint;
        private readonly List<string> _subProtocols;

        private TransportType _transportType;
        private TransportSettings[] _transportsSettings;

        public TransportRequest(IConnectionEndpoint endpoint, CompressionSettings compressionSettings)
        {
            CompressionSettings = compressionSettings;
            _endpoint = endpoint;
            _subProtocols = new List<string>();
        }

        public TransportType TransportType => _transportType;
        public TransportSettings[] TransportsSettings => _transportsSettings;

        public IReadOnlyList<string> SubProtocols => _subProtocols;
        public IWebProxy Proxy { get; private set; }
        public CompressionSettings CompressionSettings { get; }

        /// <summary>
        /// Recomputed on every call, so later With calls change the URIs that follow. The session
        /// id is read from the endpoint at call time.
        /// </summary>
        public Uri GetUri()
        {
            return new TransportRequestUriBuilder(_endpoint)
                .WithTransportType(_transportType)
                .WithProtocols(_subProtocols)
                .WithSession(_endpoint.SessionId)
                .Build();
        }

        public TransportRequest WithSubProtocol(string subProtocol)
        {
            // Entries are appended in call order, and duplicates are kept.
            _subProtocols.Add(subProtocol);
            return this;
        }

        public TransportRequest WithTransportType(TransportType transportType)
        {
            _transportType = transportType;
            return this;
        }

        public TransportRequest WithTransportsSettings(TransportSettings[] settings)
        {
            _transportsSettings = settings;
            return this;
        }

        public TransportRequest WithProxy(string host, int port)
        {
            // A null proxy after WithoutProxy means LongPollingTransport leaves its handlers'
            // proxy setting unchanged.
            Proxy = new WebProxy(host, port);
            return this;
        }

        public TransportRequest WithoutProxy()
        {
            Proxy = null;
            return this;
        }
    }
}
