/*
 * Builds a transport request URI from an endpoint. WithTransportType picks the scheme from the
 * endpoint's Secure flag and sets a transport query value, the other With methods add query
 * values, and Build writes them all as the query. Each With method adds its key with
 * Dictionary.Add, so calling the same one twice throws.
 */
namespace Nucleus.Transports
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Endpoint;

    internal class TransportRequestUriBuilder
    {
        private readonly UriBuilder _builder;
        private readonly Dictionary<string, string> _queryParameters;
        private readonly IConnectionEndpoint _endpoint;

        public TransportRequestUriBuilder(IConnectionEndpoint endpoint)
        {
            _builder = new UriBuilder(endpoint.Uri);
            _queryParameters = new Dictionary<string, string>();
            _endpoint = endpoint;
        }
        
        public TransportRequestUriBuilder WithTransportType(TransportType transportType)
        {
            switch (transportType)
            {
                case TransportType.WebSocket:
                    _builder.Scheme = _endpoint.Secure ? "wss" : "ws";
                    _queryParameters.Add("transport_type", "websocket");
                    break;
                case TransportType.HttpLongPolling:
                    _builder.Scheme = _endpoint.Secure ? "https" : "http";
                    _queryParameters.Add("transport_type", "long-polling");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return this;
        }

        public TransportRequestUriBuilder WithSession(string sessionId)
        {
            _queryParameters.Add("socket_session", sessionId);
            return this;
        }

        public TransportRequestUriBuilder WithProtocols(List<string> subProtocols)
        {
            // An empty list yields an empty value.
            _queryParameters.Add("transport_sub_protocol", string.Join(",", subProtocols));
            return this;
        }

        public Uri Build()
        {
            // Replaces any query already on the endpoint URI. Example: a secure endpoint with
            // WebSocket and session "abc" gives scheme wss and the pairs transport_type=websocket
            // and socket_session=abc, joined by '&'.
            _builder.Query = BuildQueryString();
            return _builder.Uri;
        }

        private string BuildQueryString()
        {
            var sb = new StringBuilder();
            int i = 0;
            foreach (var queryParameter in _queryParameters)
            {
                if (i != 0) sb.Append('&');
                // Keys and values are escaped separately, so the sub-protocols "a,b" become
                // transport_sub_protocol=a%2Cb.
                sb.Append(Uri.EscapeDataString(queryParameter.Key) + "=" + Uri.EscapeDataString(queryParameter.Value));
                i++;
            }

            return sb.ToString();
        }

    }
}
