using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace Core.Http
{
    /// <summary>
    /// Builds HttpClients: a request goes through the caller's handlers first, then through the
    /// registered delegating handlers, and leaves through the network handler.
    /// </summary>
    public class HttpClientFactory
    {
        private readonly IHttpMessageHandlerFactory _messageHandlerFactory;
        private readonly IEnumerable<IDelegatingHandlerFactory> _delegatingHandlerFactories;

        public HttpClientFactory(IHttpMessageHandlerFactory messageHandlerFactory, IEnumerable<IDelegatingHandlerFactory> delegatingHandlerFactories)
        {
            _messageHandlerFactory = messageHandlerFactory;
            _delegatingHandlerFactories = delegatingHandlerFactories;
        }

        public HttpClient Create(params DelegatingHandler[] handlers)
        {
            var chain = handlers.Concat(_delegatingHandlerFactories.Select(f => f.Create())).ToList();
            HttpMessageHandler inner = _messageHandlerFactory.Create();
            for (var i = chain.Count - 1; i >= 0; i--)
            {
                chain[i].InnerHandler = inner;
                inner = chain[i];
            }

            return new HttpClient(inner);
        }
    }
}
