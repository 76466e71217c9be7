using System.Net.Http;

namespace Core.Http
{
    /// <summary>
    /// Makes a handler that every client of the HttpClientFactory sends its requests through.
    /// </summary>
    public interface IDelegatingHandlerFactory
    {
        DelegatingHandler Create();
    }
}
