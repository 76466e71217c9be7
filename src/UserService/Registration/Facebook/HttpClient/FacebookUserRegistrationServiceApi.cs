/*
 * Typed HTTP client for the Facebook user registration service. Each public method builds a path
 * under ServiceName with the application name and carries the Facebook credential in a JSON body
 * or a query string. It builds the request through CreateRequest and sends it through one of the
 * two SendRequestAsync overloads. These fetch the response as a string and pass it to the base
 * class for validation and, where a result is expected, parsing. Registration sends no session;
 * connect and evaluation add the session token as a header, and CreateUserServiceApiException maps
 * service error codes to specific exception types.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Request;
using GartaVan.Response;
using Telrania.Serialization;
using Melretix.Api.Extensions;
using UserService.API;
using UserService.API.Registration.Models;
using UserService.Exceptions;
using UserService.Registration.Facebook.HttpClient.Exceptions;
using UserService.Registration.Facebook.Models.Request;
using UserService.Registration.Facebook.Models.Responses;

namespace UserService.Registration.Facebook.HttpClient
{
    public class FacebookUserRegistrationServiceApi : UserServiceApiBase, IFacebookUserRegistrationService
    {
        /// <summary>
        /// Leading path segment of every URL this client builds. With application name "app",
        /// AccessTokenRegistration targets
        /// "/facebook-user-registration-service/registration/app/accesstoken" before CompleteUrl is
        /// applied.
        /// </summary>
        public const string ServiceName = "facebook-user-registration-service";

        /// <summary>
        /// Passes all three dependencies to the base class, whose HttpService and DtoFormatter
        /// members the request helpers below use.
        /// </summary>
        public FacebookUserRegistrationServiceApi(string baseUrl, IHttpService httpService, IDtoFormatter jsonSerializer)
            : base(baseUrl, httpService, jsonSerializer)
        {
        }

        /// <summary>
        /// Registers by access token: POSTs a body carrying only the token, with no session header
        /// because no sessionToken is passed, and parses the reply into RegistrationResponse. The
        /// two methods after it differ only in path segment, body type and label.
        /// </summary>
        public async Task<RegistrationResponse> AccessTokenRegistration(string applicationName, string facebookAccessToken,
            CancellationToken cancellationToken)
        {
            string url = $"/{ServiceName}/registration/{applicationName}/accesstoken";
            var requestBody = new AccessTokenRegistrationRequestBody
            {
                facebookAccessToken = facebookAccessToken
            };

            HttpRequest request = CreateRequest(url, HttpMethod.Post, requestBody);
            return await SendRequestAsync<RegistrationResponse>(request, "Facebook AccessTokenRegistration",
                cancellationToken).ConfigureAwait(false);
        }

        public async Task<RegistrationResponse> SignedRequestRegistration(string applicationName, string facebookSignedRequest,
            CancellationToken cancellationToken)
        {
            string url = $"/{ServiceName}/registration/{applicationName}/signedrequest";
            var requestBody = new SignedRequestRegistrationRequestBody
            {
                facebookSignedRequest = facebookSignedRequest
            };

            HttpRequest request = CreateRequest(url, HttpMethod.Post, requestBody);
            return await SendRequestAsync<RegistrationResponse>(request, "Facebook SignedRequestRegistration",
                cancellationToken).ConfigureAwait(false);
        }

        public async Task<RegistrationResponse> OpenIdTokenRegistration(string applicationName, string facebookOpenIdToken,
            CancellationToken cancellationToken)
        {
            string url = $"/{ServiceName}/registration/{applicationName}/openid";
            var requestBody = new OpenIdTokenRegistrationRequestBody
            {
                facebookOpenIdToken = facebookOpenIdToken
            };

            HttpRequest request = CreateRequest(url, HttpMethod.Post, requestBody);
            return await SendRequestAsync<RegistrationResponse>(request, "Facebook OpenIdTokenRegistration",
                cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Connect methods target the v2 connect path, send the credential in a JSON body and
        /// attach sessionToken as a header. They use the non-generic SendRequestAsync, so the
        /// response is validated but nothing is parsed or returned.
        /// </summary>
        public async Task AccessTokenConnect(string applicationName, string sessionToken, string facebookAccessToken,
            CancellationToken cancellationToken)
        {
            string url = $"/{ServiceName}/v2/connect/{applicationName}/accesstoken";
            var requestBody = new AccessTokenConnectRequestBody
            {
                facebookAccessToken = facebookAccessToken
            };

            HttpRequest request = CreateRequest(url, HttpMethod.Post, requestBody, sessionToken);
            await SendRequestAsync(request, "Facebook AccessTokenConnect", cancellationToken).ConfigureAwait(false);
        }

        public async Task SignedRequestConnect(string applicationName, string sessionToken, string facebookSignedRequest,
            CancellationToken cancellationToken)
        {
            string url = $"/{ServiceName}/v2/connect/{applicationName}/signedrequest";
            var requestBody = new SignedRequestConnectRequestBody
            {
                facebookSignedRequest = facebookSignedRequest
            };

            HttpRequest request = CreateRequest(url, HttpMethod.Post, requestBody, sessionToken);
            await SendRequestAsync(request, "Facebook SignedRequestConnect", cancellationToken).ConfigureAwait(false);
        }

        public async Task OpenIdTokenConnect(string applicationName, string sessionToken, string facebookOpenIdToken,
            CancellationToken cancellationToken)
        {
            string url = $"/{ServiceName}/v2/connect/{applicationName}/openid";
            var requestBody = new OpenIdTokenConnectRequestBody
            {
                facebookOpenIdToken = facebookOpenIdToken
            };

            HttpRequest request = CreateRequest(url, HttpMethod.Post, requestBody, sessionToken);
            await SendRequestAsync(request, "Facebook OpenIdTokenConnect", cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Evaluation is a GET with no body: the token travels in the query string, and the named
        /// argument sessionToken skips the requestBody parameter, which stays null. The reply is
        /// parsed into ConnectEvaluationResponse, whose connectAvailable and connectType the
        /// connect strategy reads.
        /// </summary>
        public async Task<ConnectEvaluationResponse> AccessTokenConnectEvaluation(string applicationName, string sessionToken,
            string facebookAccessToken, CancellationToken cancellationToken)
        {
            string url = $"/{ServiceName}/v2/connect/{applicationName}/evaluation/accesstoken?facebookAccessToken={facebookAccessToken}";

            HttpRequest request = CreateRequest(url, HttpMethod.Get, sessionToken: sessionToken);
            return await SendRequestAsync<ConnectEvaluationResponse>(request, "Facebook AccessTokenConnectEvaluation",
                cancellationToken).ConfigureAwait(false);
        }

        public async Task<ConnectEvaluationResponse> SignedRequestConnectEvaluation(string applicationName, string sessionToken,
            string facebookSignedRequest, CancellationToken cancellationToken)
        {
            string url = $"/{ServiceName}/v2/connect/{applicationName}/evaluation/signedrequest?facebookSignedRequest={facebookSignedRequest}";

            HttpRequest request = CreateRequest(url, HttpMethod.Get, sessionToken: sessionToken);
            return await SendRequestAsync<ConnectEvaluationResponse>(request, "Facebook SignedRequestConnectEvaluation",
                cancellationToken).ConfigureAwait(false);
        }

        public async Task<ConnectEvaluationResponse> OpenIdTokenConnectEvaluation(string applicationName, string sessionToken,
            string facebookOpenIdToken, CancellationToken cancellationToken)
        {
            string url = $"/{ServiceName}/v2/connect/{applicationName}/evaluation/openid?facebookOpenIdToken={facebookOpenIdToken}";

            HttpRequest request = CreateRequest(url, HttpMethod.Get, sessionToken: sessionToken);
            return await SendRequestAsync<ConnectEvaluationResponse>(request, "Facebook OpenIdTokenConnectEvaluation",
                cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Overrides the base exception factory so the thirteen codes below get dedicated types,
        /// some from outside this namespace (UserBlockedException, UserDoesNotExistException,
        /// InvalidTokenException). The exception is returned, not thrown, here.
        /// </summary>
        protected override Exception CreateUserServiceApiException(string methodName, int errorCode, string errorDescription,
            string incidentId, HttpResponseWithStringContent response)
        {
            switch (errorCode)
            {
                // Example: code 10103 yields FacebookApiErrorException and 20100 yields
                // RetryableFacebookErrorException, the two types the access-token registration
                // decorator's retry predicate accepts. The other listed codes do not yield those
                // types.
                case 10100:
                    return new FailedToParseTokenException(methodName, errorCode, errorDescription, incidentId, response);
                case 10101:
                    return new FacebookTokenExpiredException(methodName, errorCode, errorDescription, incidentId, response);
                case 10102:
                    return new UserBlockedException(methodName, errorCode, errorDescription, incidentId, response);
                case 10103:
                    return new FacebookApiErrorException(methodName, errorCode, errorDescription, incidentId, response);
                case 10104:
                    return new ConnectedWithDifferentFacebookAccountException(methodName, errorCode, errorDescription, incidentId,
                        response);
                case 10105:
                    return new UserDataInconsistencyException(methodName, errorCode, errorDescription, incidentId, response);
                case 10106:
                    return new UserDoesNotExistException(methodName, errorCode, errorDescription, incidentId, response);
                case 10107:
                    return new UserReachedConnectLimitException(methodName, errorCode, errorDescription, incidentId, response);
                case 10108:
                    // Named by its namespace path from API rather than imported by the usings
                    // above.
                    return new API.Exceptions.Token.InvalidTokenException(methodName, errorCode, errorDescription, incidentId, response);
                case 20100:
                    return new RetryableFacebookErrorException(methodName, errorCode, errorDescription, incidentId, response);
                case 20101:
                    return new FacebookInvalidAuthenticationException(methodName, errorCode, errorDescription, incidentId, response);
                case 20102:
                    return new MissingFacebookPermissionException(methodName, errorCode, errorDescription, incidentId, response);
                case 20103:
                    return new CredentialAlreadyLinkedException(methodName, errorCode, errorDescription, incidentId, response);
                // Unlisted codes, including ones between or beyond these ranges, get whatever the
                // base implementation builds.
                default:
                    return base.CreateUserServiceApiException(methodName, errorCode, errorDescription, incidentId, response);
            }
        }

        /// <summary>
        /// Used by the connect calls: fetches the body as a string, applies
        /// WrapWithApiExceptionsAsync with the request URL, then only validates.
        /// ConfigureAwait(false) keeps the continuation off the caller's synchronization context.
        /// </summary>
        private async Task SendRequestAsync(HttpRequest request, string methodName, CancellationToken cancellationToken)
        {
            HttpResponseWithStringContent response =
                await HttpService.GetStringResponseAsync(request, cancellationToken).WrapWithApiExceptionsAsync(request.Url)
                    .ConfigureAwait(false);
            ValidateResponse(response, methodName);
        }

        /// <summary>
        /// Does the same fetch as the overload above, but passes the response to
        /// ValidateAndParseResponse and returns the deserialized T. In this class T is
        /// RegistrationResponse or ConnectEvaluationResponse.
        /// </summary>
        private async Task<T> SendRequestAsync<T>(HttpRequest request, string methodName, CancellationToken cancellationToken)
        {
            HttpResponseWithStringContent response =
                await HttpService.GetStringResponseAsync(request, cancellationToken)
                    .WrapWithApiExceptionsAsync(request.Url)
                    .ConfigureAwait(false);
            return ValidateAndParseResponse<T>(response, methodName);
        }

        /// <summary>
        /// Builds the request against CompleteUrl(url). Both optional parts are skipped when null:
        /// registration omits the session header, and evaluation omits the body. Each builder
        /// call's result replaces request, so the returned value carries every addition.
        /// </summary>
        private HttpRequest CreateRequest(string url, HttpMethod httpMethod, object requestBody = null, string sessionToken = null)
        {
            var request = new HttpRequest(httpMethod, CompleteUrl(url));
            if (sessionToken != null)
            {
                request = request.AddHeader("sessionToken", sessionToken);
            }

            if (requestBody != null)
            {
                // The body is serialized with the injected DtoFormatter before it is set as JSON
                // content.
                request = request.WithJsonContent(DtoFormatter.Serialize(requestBody));
            }

            return request;
        }
    }
}
