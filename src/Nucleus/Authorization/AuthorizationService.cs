/*
 * Sends the authorization and session-prolonging handshakes as JSON POST requests to the
 * endpoint's auth URI, and turns the server's reply into an endpoint bound to the returned session
 * id. Authorize sends the access token, client info and extra params. ProlongSession puts the
 * current session id in the query string and sends only client info and extra params. Both paths
 * build the request in CreateHandshakeRequest and then run through PerformSessionObtainRequest.
 * That method calls GetHttpResponse, deserializes the reply, checks the session id and updates the
 * shared TransportsSettings property. A 401 surfaces as UnauthorizedAccessException, another
 * non-success status as AuthorizationUnsuccessStatusCodeException, and cancellation is rethrown.
 * Any other failure is wrapped in AuthorizationFailedException.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Dto;
using Nucleus.Endpoint;
using Nucleus.Logging;
using Telrania.Serialization;

namespace Nucleus.Authorization
{
    public class AuthorizationService : IAuthorizationService
    {
        /// <summary>
        /// One static logger serves every instance, so each message carries the per-instance
        /// _logContext to tell them apart.
        /// </summary>
        private static readonly Logger Log = LogManager.GetLogger("AuthorizationService");

        /// <summary>
        /// Used only as the processName prefix in log messages. It does not change how the request
        /// is built or handled.
        /// </summary>
        private const string Authorization = "Authorization";
        private const string SessionProlonging = "Session prolonging";

        /// <summary>
        /// Called once per request in GetHttpResponse, and each client it returns is disposed right
        /// after its send.
        /// </summary>
        private readonly Func<HttpClient> _httpClientFactory;
        private readonly IDtoFormatter _dtoFormatter;
        private readonly LogContext _logContext;

        /// <summary>
        /// Keeps the most recent non-null transport list. A response without a transport list keeps
        /// the previous one.
        /// </summary>
        public TransportSettings[] TransportsSettings { get; private set; }

        public AuthorizationService(Func<HttpClient> httpClientFactory, IDtoFormatter dtoFormatter, LogContext logContext)
        {
            _httpClientFactory = httpClientFactory;
            _dtoFormatter = dtoFormatter;
            _logContext = logContext;
        }

        public Task<IConnectionEndpoint> Authorize(IConnectionEndpoint endpoint, CancellationToken cancellationToken)
        {
            HttpRequestMessage request = CreateHandshakeRequest(endpoint.AuthUri,
                    new AuthDto(endpoint.AccessToken, endpoint.ClientInfo, endpoint.ExtraParams));

            return PerformSessionObtainRequest(Authorization, request, endpoint, cancellationToken);
        }

        public Task<IConnectionEndpoint> ProlongSession(IConnectionEndpoint endpoint, CancellationToken cancellationToken)
        {
            // The session id is sent as a query parameter and is not URL-encoded. This replaces
            // any query already on AuthUri.
            var authUriBuilder = new UriBuilder(endpoint.AuthUri)
            {
                Query = "socket_session=" + endpoint.SessionId
            };

            HttpRequestMessage request = CreateHandshakeRequest(authUriBuilder.Uri,
                    new ProlongDto(endpoint.ClientInfo, endpoint.ExtraParams));

            return PerformSessionObtainRequest(SessionProlonging, request, endpoint, cancellationToken);
        }

        /// <summary>
        /// Shared by both handshakes: the injected formatter serializes the payload object, and the
        /// result is sent as the UTF-8 JSON body of a POST.
        /// </summary>
        private HttpRequestMessage CreateHandshakeRequest(Uri uri, object payload)
        {
            var postRequest = new HttpRequestMessage(HttpMethod.Post, uri)
            {
                Content = new StringContent(_dtoFormatter.Serialize(payload),
                Encoding.UTF8, "application/json")
            };

            return postRequest;
        }

        /// <summary>
        /// Gets its result from the deserialized response and hands the session id to
        /// endpoint.WithSession. TransportsSettings changes only when a valid session id came back
        /// with a non-null transport list.
        /// </summary>
        private async Task<IConnectionEndpoint> PerformSessionObtainRequest(string processName, HttpRequestMessage request,
                                                                      IConnectionEndpoint endpoint,
                                                                      CancellationToken cancellationToken)
        {
            Log.Info(_logContext, $"{ processName } via {request.RequestUri}");

            try
            {
                HttpResponseMessage response = await GetHttpResponse(request, cancellationToken).ConfigureAwait(false);
                string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                AuthResponseDto authResponseDto = _dtoFormatter.Deserialize<AuthResponseDto>(json);

                // This check runs before the transport list is stored, so a reply without a
                // session id leaves TransportsSettings unchanged. The InvalidDataException is then
                // wrapped by the last catch.
                if (string.IsNullOrEmpty(authResponseDto.socketSession))
                {
                    throw new InvalidDataException("Bad response. Socket session is empty or null");
                }

                if (authResponseDto.transports != null)
                {
                    TransportsSettings = authResponseDto.transports;
                }

                string sessionId = authResponseDto.socketSession;
                Log.Info(_logContext, $"{ processName } successfully complete. [sessionId: '{sessionId}']");

                // Returns a new endpoint bound to the session id from the server. The access token
                // is dropped.
                return endpoint.WithSession(sessionId);
            }
            catch (UnauthorizedAccessException)
            {
                // Rethrown unchanged so that a 401 from GetHttpResponse is not wrapped into
                // AuthorizationFailedException by the general catch below.
                throw;
            }
            catch (OperationCanceledException)
            {
                // Logged at info level rather than as an error, and rethrown as is.
                Log.Info(_logContext, $"{ processName } cancelled");
                throw;
            }
            catch (AuthorizationUnsuccessStatusCodeException)
            {
                // Status-code failures pass through unwrapped and are not logged here.
                throw;
            }
            catch (Exception ex)
            {
                // Network, deserialization and empty-session failures all end up here and are
                // logged with the original exception as the inner one.
                Log.Error(_logContext, $"{ processName } failed", ex);
                throw new AuthorizationFailedException("Authorization request failed", ex);
            }
        }

        /// <summary>
        /// Checks the token before creating a client, so an already-cancelled call sends no request
        /// at all.
        /// </summary>
        private async Task<HttpResponseMessage> GetHttpResponse(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            HttpResponseMessage response;
            // Disposing the client does not dispose the response. The response content is read
            // after the using block ends.
            using (HttpClient httpClient = _httpClientFactory())
            {
                response = await httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
                // Checks the token again, so a cancellation that arrives during the send is not
                // taken as success.
                cancellationToken.ThrowIfCancellationRequested();

                // 401 is checked before the general success check, so it maps to
                // UnauthorizedAccessException.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedAccessException($"Request failed: {request.RequestUri}. Unauthorized access, credentials are invalid or expired");
                }

                // Reached only for statuses other than 401. For example, a 500 gives
                // AuthorizationUnsuccessStatusCodeException with the status code in the message.
                if (!response.IsSuccessStatusCode)
                {
                    throw new AuthorizationUnsuccessStatusCodeException($"Request failed: {request.RequestUri}. Status code: {response.StatusCode}");
                }
            }

            // Returned without being disposed, because the caller still has to read its content.
            return response;
        }
    }
}
