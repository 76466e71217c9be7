/*
 * Wraps an HTTP service so each request carries the current session token in a header. A 401
 * response leads to one token refresh and a single retry. Each of the three response kinds goes
 * through SendInternalAsync with the matching inner method.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Request;
using GartaVan.Response;

namespace UserService.Authorization
{
    public class AuthorizedHttpServiceDecorator : IHttpService
    {
        public const string SessionTokenHeader = "sessionToken";

        private readonly IHttpService _httpService;
        private readonly IAuthorizationFacade _authorizationFacade;

        public AuthorizedHttpServiceDecorator(IHttpService httpService, IAuthorizationFacade authorizationFacade)
        {
            _httpService = httpService;
            _authorizationFacade = authorizationFacade;
        }
        
        public Task<HttpResponseWithStringContent> GetStringResponseAsync(HttpRequest request, CancellationToken cancellationToken)
        {
            return SendInternalAsync(_httpService.GetStringResponseAsync, request, cancellationToken);
        }

        public Task<HttpResponseWithByteArrayContent> GetByteResponseAsync(HttpRequest request, CancellationToken cancellationToken)
        {
            return SendInternalAsync(_httpService.GetByteResponseAsync, request, cancellationToken);
        }

        public Task<HttpResponseWithStreamContent> GetStreamResponseAsync(HttpRequest request, CancellationToken cancellationToken)
        {
            return SendInternalAsync(_httpService.GetStreamResponseAsync, request, cancellationToken);
        }

        private async Task<T> SendInternalAsync<T>(Func<HttpRequest, CancellationToken, Task<T>> requestAction, HttpRequest request, CancellationToken token) where T : HttpResponse
        {
            string sessionToken = await _authorizationFacade.GetSessionTokenAsync().ConfigureAwait(false);
            // The token fetch does not take the cancellation token, so cancellation is checked
            // once it returns and before the request is sent.
            token.ThrowIfCancellationRequested();
            
            // Writes the header onto the caller's own request object; a retry overwrites the same
            // header with the refreshed token.
            request.SetHeader(SessionTokenHeader, sessionToken);
            T response = await requestAction(request, token).ConfigureAwait(false);
            // Every status other than 401, including other errors, is returned unchanged.
            if (response.StatusCode != 401) return response;
            
            try
            {
                // An UnauthorizedException here means no new token could be obtained, so the first
                // 401 response is returned; any other exception propagates to the caller.
                sessionToken = await _authorizationFacade.RefreshSessionTokenAsync();
            }
            catch (UnauthorizedException)
            {
                return response;
            }
            
            token.ThrowIfCancellationRequested();
            request.SetHeader(SessionTokenHeader, sessionToken);
            // The retry's response is returned whatever its status, so each call sends at most two
            // requests.
            return await requestAction(request, token);
        }
    }
}
