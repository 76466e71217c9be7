using System.Net.Http;

namespace Core.Http
{
    /// <summary>
    /// Makes the innermost handler, the one that sends requests over the network.
    /// </summary>
    public interface IHttpMessageHandlerFactory
    {
        HttpMessageHandler Create();
    }
}
