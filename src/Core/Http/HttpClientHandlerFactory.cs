using System.Net.Http;

namespace Core.Http
{
    public class HttpClientHandlerFactory : IHttpMessageHandlerFactory
    {
        public HttpMessageHandler Create()
        {
            return new HttpClientHandler();
        }
    }
}
