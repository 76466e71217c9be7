/*
 * Extension that awaits an HTTP request task and translates the library's no-response failure into
 * NoApiResponseException, with the URL added to the message.
 */
using System.Threading.Tasks;
using GartaVan.Exceptions;
using GartaVan.Response;
using Melretix.Api.Exceptions;

namespace Melretix.Api.Extensions
{
    public static class HttpResponseExtension
    {
        public static async Task<TResponse> WrapWithApiExceptionsAsync<TResponse>(this Task<TResponse> httpRequestTask,
            string url) where TResponse : HttpResponse
        {
            try
            {
                // Only NoResponseException is translated; any other exception passes through
                // unchanged. The url is used only in the message.
                return await httpRequestTask.ConfigureAwait(false);
            }
            catch (NoResponseException ex)
            {
                throw new NoApiResponseException("Failed to get response. Url: " + url, ex);
            }
        }
    }
}
