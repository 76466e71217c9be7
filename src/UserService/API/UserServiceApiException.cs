/*
 * Exception carrying the user service's error code, description and incident id alongside the HTTP
 * response, with a message built from all of them. Every mapped exception type in these services
 * derives from it.
 */
using GartaVan.Response;
using Melretix.Api.Exceptions;

namespace UserService.API
{
    public class UserServiceApiException : ApiResponseException
    {
        public string MethodName { get; }
        public int ErrorCode { get; }
        public string ErrorDescription { get; }
        public string IncidentId { get; }

        public UserServiceApiException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response) 
            : base(response, GetErrorMessage(methodName, errorCode, errorDescription, incidentId, response))
        {
            MethodName = methodName;
            ErrorCode = errorCode;
            ErrorDescription = errorDescription;
            IncidentId = incidentId;
        }
        
        /// <summary>
        /// For status 401, method LoginAsync and code 10101, the message begins "API response
        /// status code: 401 endpoint method name: LoginAsync, error code: 10101".
        /// </summary>
        private static string GetErrorMessage(string methodName, int errorCode, string errorDescription, string incidentId, 
            HttpResponse response)
            => $"API response status code: {response.StatusCode} endpoint method name: {methodName}, error code: {errorCode}, error description: {errorDescription}, incident id: {incidentId}";
    }
}
