/*
 * Exchanges a login token or a refresh token for a new session and refresh token pair. LoginAsync
 * and RefreshAsync check their arguments before anything is sent, wrap them in a request body and
 * pass it to SendAsync. SendAsync POSTs the body as JSON, validates the reply through
 * UserServiceApiBase, and builds each Token from a token string in the body plus an expiry read
 * from a TTL header. On a failed reply, ValidateResponse calls this class's
 * CreateUserServiceApiException override, which turns known login-service error codes into
 * specific exception types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Request;
using GartaVan.Response;
using Telrania.Serialization;
using Melretix.Api.Extensions;
using UserService.API.Login.Models;
using UserService.API.Exceptions;
using UserService.API.Exceptions.Token;

namespace UserService.API.Login
{
    public class LoginServiceApi : UserServiceApiBase, ILoginService
    {
        public const string ServiceName = "login-service";

        /// <summary>
        /// Response headers whose value is read as a number of seconds until the matching token
        /// expires.
        /// </summary>
        private const string SessionTokenTtlHeaderName = "X-SessionToken-Ttl";
        private const string RefreshTokenTtlHeaderName = "X-RefreshToken-Ttl";

        public LoginServiceApi(string baseUrl, IHttpService httpService, IDtoFormatter jsonSerializer)
            : base(baseUrl, httpService, jsonSerializer)
        {
        }

        public async Task<LoginResponse> LoginAsync(string loginToken,
            ClientInformationRequestParameters clientInformation, System.Threading.CancellationToken cancellationToken)
        {
            // An empty string is rejected as well as null, and both cases throw
            // ArgumentNullException.
            if (string.IsNullOrEmpty(loginToken))
            {
                throw new ArgumentNullException(nameof(loginToken));
            }

            // Runs before the body is built, so a missing client field fails locally without any
            // network call.
            ValidateClientInformation(clientInformation);

            var requestBody = new LoginRequestBody(loginToken, clientInformation);

            return await SendAsync($"/{ServiceName}/v2/login", nameof(LoginAsync), requestBody, cancellationToken).ConfigureAwait(false);
        }

        public async Task<LoginResponse> RefreshAsync(string refreshToken,
            ClientInformationRequestParameters clientInformation, System.Threading.CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(refreshToken))
            {
                throw new ArgumentNullException(nameof(refreshToken));
            }

            ValidateClientInformation(clientInformation);

            var requestBody = new RefreshRequestBody(refreshToken, clientInformation);

            return await SendAsync($"/{ServiceName}/v2/refresh", nameof(RefreshAsync), requestBody, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Called from ValidateResponse on a non-2xx reply. Each known code gets its own type, so
        /// callers can catch TokenExpiredException alone, or TokenException for both token cases.
        /// </summary>
        protected override Exception CreateUserServiceApiException(
            string methodName, int errorCode, string errorDescription, string incidentId, HttpResponseWithStringContent response)
        {
            switch (errorCode)
            {
                case 10101:
                    return new TokenExpiredException(methodName, errorCode, errorDescription, incidentId, response);
                case 10102:
                    return new UserIsBannedException(methodName, errorCode, errorDescription, incidentId, response);
                case 10103:
                    return new RestrictedLoginException(methodName, errorCode, errorDescription, incidentId, response);
                case 10104:
                    return new InvalidTokenException(methodName, errorCode, errorDescription, incidentId, response);
                case 10105:
                    return new DataCenterMismatchException(methodName, errorCode, errorDescription, incidentId, response);
                case 10106:
                    return new LastLoginDataNotFoundException(methodName, errorCode, errorDescription, incidentId, response);
                case 10107:
                    return new UnknownClientTypeException(methodName, errorCode, errorDescription, incidentId, response);
                case 10108:
                    return new UnsupportedClientVersionException(methodName, errorCode, errorDescription, incidentId, response);
                case 10999:
                    return new UnhandledException(methodName, errorCode, errorDescription, incidentId, response);
            }

            // Codes not listed fall through to the base, which throws a plain
            // UserServiceApiException.
            return base.CreateUserServiceApiException(methodName, errorCode, errorDescription, incidentId, response);
        }

        /// <summary>
        /// Shared by login and refresh, and both replies are parsed the same way. If the status is
        /// not 2xx, the call throws before any header is read.
        /// </summary>
        private async Task<LoginResponse> SendAsync(string url, string methodName,
            object requestBody, System.Threading.CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.Post, CompleteUrl(url))
                .WithJsonContent(DtoFormatter.Serialize(requestBody));

            // Unlike the other services in this document, this response task is wrapped with the
            // request URL through the Melretix extension.
            var response = await HttpService.GetStringResponseAsync(request, cancellationToken)
                .WrapWithApiExceptionsAsync(request.Url)
                .ConfigureAwait(false);
            var responseBody = ValidateAndParseResponse<ResponseBody>(response, methodName);

            // These two variables hold expiry times, not token values.
            var sessionToken = GetTokenExpirationTime(SessionTokenTtlHeaderName, response);
            var refreshToken = GetTokenExpirationTime(RefreshTokenTtlHeaderName, response);

            return new LoginResponse
            {
                SessionToken = new Token(responseBody.sessionToken, sessionToken),
                RefreshToken = new Token(responseBody.refreshToken, refreshToken),
            };
        }

        /// <summary>
        /// Returns the current UTC time plus the header's seconds; for example, "3600" read at
        /// 12:00 UTC gives 13:00 UTC. A missing, empty or unparseable header gives
        /// DateTime.MaxValue, so that Token's IsValid stays true.
        /// </summary>
        private static DateTime GetTokenExpirationTime(string ttlHeaderName, HttpResponse response)
        {
            // The bool result is ignored. headerValues is null when the header is absent or empty,
            // and the null-conditional below then yields null, which TryParse rejects.
            TryGetHeader(response.Headers, ttlHeaderName, out var headerValues);
            // Only the first value is used if the header repeats. This TryParse overload uses the
            // current culture, so a fractional value such as "1.5" depends on the culture's
            // decimal separator.
            if (!double.TryParse(headerValues?.FirstOrDefault(), out var expirationSec))
            {
                return DateTime.MaxValue;
            }

            // A negative value gives a time in the past, so the token is invalid at once.
            return DateTime.UtcNow.AddSeconds(expirationSec);
        }

        /// <summary>
        /// Null throws ArgumentNullException. Otherwise Validate names the first empty field in its
        /// fixed order, and that name goes into the ArgumentException message.
        /// </summary>
        private static void ValidateClientInformation(ClientInformationRequestParameters clientInformation)
        {
            if (clientInformation == null)
            {
                throw new ArgumentNullException(nameof(clientInformation));
            }

            if (!clientInformation.Validate(out var missingParameterName))
            {
                throw new ArgumentException($"Missing required field '{missingParameterName}' in parameters.", nameof(clientInformation));
            }
        }
        
        /// <summary>
        /// Case-insensitive lookup: both the wanted name and every key are lowered, so
        /// "X-SessionToken-Ttl" matches "x-sessiontoken-ttl" whatever comparer the response
        /// dictionary uses. A header present with an empty collection counts as absent.
        /// </summary>
        private static bool TryGetHeader(IDictionary<string, ICollection<string>> headers, string headerName, out ICollection<string> headerValues)
        {
            var headerKey = headerName.ToLowerInvariant();
            var lowerKeyHeaders = GetLowerKeyHeaders(headers);
            if (lowerKeyHeaders.TryGetValue(headerKey, out var headerValuesCollection) && headerValuesCollection.Any())
            {
                headerValues = headerValuesCollection;
                return true;
            }

            headerValues = null;
            return false;
        }

        /// <summary>
        /// Builds a fresh copy on each call. If two keys differ only in case, the one enumerated
        /// last wins.
        /// </summary>
        private static IDictionary<string, ICollection<string>> GetLowerKeyHeaders(IDictionary<string, ICollection<string>> headers)
        {
            var lowerKeyHeaders = new Dictionary<string, ICollection<string>>(headers.Count);
            foreach (var header in headers)
            {
                lowerKeyHeaders[header.Key.ToLowerInvariant()] = header.Value;
            }

            return lowerKeyHeaders;
        }
    }
}
