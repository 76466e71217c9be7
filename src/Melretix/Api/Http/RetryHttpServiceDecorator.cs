/*
 * IHttpService decorator that forwards each of its three request methods to an inner service and
 * re-sends the request when it throws NoResponseException. An IRetryPolicy sets how many retries
 * are allowed and how long to wait before each one. Responses with any status code, and all other
 * exceptions, pass straight back to the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Exceptions;
using GartaVan.Request;
using GartaVan.Response;

namespace Melretix.Api.Http
{
    public class RetryHttpServiceDecorator : IHttpService
    {
        private readonly IHttpService _httpService;
        private readonly IRetryPolicy _retryPolicy;

        public RetryHttpServiceDecorator(IHttpService httpService, IRetryPolicy retryPolicy)
        {
            _httpService = httpService;
            _retryPolicy = retryPolicy;
        }

        public Task<HttpResponseWithStringContent> GetStringResponseAsync(HttpRequest request,
            CancellationToken cancellationToken)
        {
            // The lambda lets each attempt start a fresh call with the same request and token.
            return SendWithRetryPolicy(() => _httpService.GetStringResponseAsync(request, cancellationToken));
        }

        public Task<HttpResponseWithByteArrayContent> GetByteResponseAsync(HttpRequest request,
            CancellationToken cancellationToken)
        {
            return SendWithRetryPolicy(() => _httpService.GetByteResponseAsync(request, cancellationToken));
        }
        
        public Task<HttpResponseWithStreamContent> GetStreamResponseAsync(HttpRequest request,
            CancellationToken cancellationToken)
        {
            return SendWithRetryPolicy(() => _httpService.GetStreamResponseAsync(request, cancellationToken));
        }

        /// <summary>
        /// With MaxRetriesCount 3 there are at most four calls. Under ProgressiveDelayRetryPolicy's
        /// defaults, the waits between them are 1000, 2000 and 4000 ms. With NoRetryPolicy, the
        /// first failure is rethrown at once.
        /// </summary>
        private async Task<T> SendWithRetryPolicy<T>(Func<Task<T>> requestAction)
        {
            var retryAttemptNumber = 0;

            while (true)
            {
                try
                {
                    return await requestAction().ConfigureAwait(false);
                }
                catch (NoResponseException)
                {
                    if (retryAttemptNumber < _retryPolicy.MaxRetriesCount)
                    {
                        // The retry index passed in starts at 0, so the policy sees 0, 1, 2 and so
                        // on.
                        await Task.Delay(_retryPolicy.GetNextRetryDelayMs(retryAttemptNumber));
                        retryAttemptNumber += 1;
                    }
                    else
                    {
                        // A bare throw rethrows the last NoResponseException with its original
                        // stack trace.
                        throw;
                    }
                }
            }
        }
    }
}
