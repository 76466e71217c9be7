/*
 * Calls the Apple ID registration service over HTTP and turns its answers into results or typed
 * exceptions. Each method builds a path from the ServiceName prefix and the application name,
 * sends the identity token, and passes the raw string response to the base class's validation
 * helpers together with its own method name. Registration and connect post the token as a JSON
 * body. Connect and evaluation also send the session token as a header, and evaluation puts the
 * identity token in the query string. Error codes returned by the service are mapped to exception
 * types by the override at the end, and any other code is left to the base mapping.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Request;
using GartaVan.Response;
using Telrania.Serialization;
using UserService.API;
using UserService.API.Exceptions;
using UserService.API.Exceptions.Token;
using UserService.API.Registration.Models;
using UserService.Exceptions;
using UserService.Exceptions.Token;
using UserService.Registration.Apple.HttpClient.Exceptions;
using UserService.Registration.Apple.Models.Request;
using UserService.Registration.Apple.Models.Response;
// ReSharper disable InconsistentNaming

namespace UserService.Registration.Apple.HttpClient
{
    public class AppleUserRegistrationServiceApi : UserServiceApiBase, IAppleUserRegistrationService
    {
        /// <summary>
        /// Leading segment of every path, so that registration for application name myApp goes to
        /// /appleid-user-registration-service/registration/myApp/identitytoken.
        /// </summary>
        public const string ServiceName = "appleid-user-registration-service";

        public AppleUserRegistrationServiceApi(string baseUrl, IHttpService httpService, IDtoFormatter jsonSerializer) : base(baseUrl, httpService, jsonSerializer)
        {
        }

        public async Task<RegistrationResponse> IdTokenRegistration(string applicationName, string idToken, CancellationToken cancellationToken)
        {
            var requestUrl = $"/{ServiceName}/registration/{applicationName}/identitytoken";
            var requestBodyContent = new AppleSignInRegistrationRequestBody
            {
                identityToken = idToken
            };

            // The relative path goes through the base class's CompleteUrl, and the body is
            // serialized with the base class's DtoFormatter.
            var request = new HttpRequest(HttpMethod.Post, CompleteUrl(requestUrl)).WithJsonContent(DtoFormatter.Serialize(requestBodyContent));
            var response = await HttpService.GetStringResponseAsync(request, cancellationToken);

            // The method name is passed along so that an exception built from an error response
            // can name the call that failed.
            return ValidateAndParseResponse<RegistrationResponse>(response, nameof(IdTokenRegistration));
        }

        public async Task IdTokenConnect(string applicationName, string sessionToken, string idToken, CancellationToken cancellationToken)
        {
            var requestUrl = $"/{ServiceName}/connect/{applicationName}/identitytoken";
            var requestBodyContent = new AppleSignInRegistrationRequestBody
            {
                identityToken = idToken
            };
            
            // Same body as registration, plus the sessionToken header that ties the identity token
            // to an existing session.
            var request = new HttpRequest(HttpMethod.Post, CompleteUrl(requestUrl)).WithJsonContent(DtoFormatter.Serialize(requestBodyContent)).AddHeader("sessionToken", sessionToken);
            var response = await HttpService.GetStringResponseAsync(request, cancellationToken);

            // Connect returns no model, so the response is only validated and never parsed.
            ValidateResponse(response, nameof(IdTokenConnect));
        }

        public async Task<ConnectEvaluationResponse> IdTokenConnectEvaluation(string applicationName, string sessionToken, string idToken, CancellationToken cancellationToken)
        {
            // Evaluation is a GET, so the identity token travels in the query string instead of a
            // JSON body.
            var requestUrl = $"/{ServiceName}/connect/{applicationName}/evaluation/identitytoken?identityToken={idToken}";
            var request = new HttpRequest(HttpMethod.Get, CompleteUrl(requestUrl)).AddHeader("sessionToken", sessionToken);
            var response = await HttpService.GetStringResponseAsync(request, cancellationToken);
            return ValidateAndParseResponse<ConnectEvaluationResponse>(response, nameof(IdTokenConnectEvaluation));
        }

        /// <summary>
        /// Maps known service error codes to specific exception types. For example, code 10101
        /// yields TokenExpiredException and 20103 yields UnknownApplicationException.
        /// </summary>
        protected override Exception CreateUserServiceApiException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponseWithStringContent response)
        {
            switch (errorCode)
            {
                case 10999: return new InternalErrorException(methodName, errorCode, errorDescription, incidentId, response);
                case 10100: return new GenericClientBadRequestException(methodName, errorCode, errorDescription, incidentId, response);
                case 10101: return new TokenExpiredException(methodName, errorCode, errorDescription, incidentId, response);
                case 10102: return new UserBlockedException(methodName, errorCode, errorDescription, incidentId, response);
                case 20100: return new TokenMalformedException(methodName, errorCode, errorDescription, incidentId, response);
                case 20101: return new TokenUntrustedClientException(methodName, errorCode, errorDescription, incidentId, response);
                case 20102: return new TokenDoesNotContainRequiredClaimsException(methodName, errorCode, errorDescription, incidentId, response);
                case 20103: return new UnknownApplicationException(methodName, errorCode, errorDescription, incidentId, response);
            }

            // Any code not listed here, such as 10000, falls through to the base class's mapping.
            return base.CreateUserServiceApiException(methodName, errorCode, errorDescription, incidentId, response);
        }
    }
}
