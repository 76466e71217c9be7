/*
 * Contract for sending an HttpRequest and receiving its response with the body as a string, a byte
 * array or a stream; every call is asynchronous and takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using GartaVan.Request;
using GartaVan.Response;

namespace GartaVan
{
    public interface IHttpService
    {
        Task<HttpResponseWithStringContent> GetStringResponseAsync(HttpRequest request, CancellationToken cancellationToken);

        Task<HttpResponseWithByteArrayContent> GetByteResponseAsync(HttpRequest request, CancellationToken cancellationToken);

        Task<HttpResponseWithStreamContent> GetStreamResponseAsync(HttpRequest request, CancellationToken cancellationToken);
    }
}
