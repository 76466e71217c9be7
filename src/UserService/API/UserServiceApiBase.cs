/*
 * Shared base for the user-service clients, adding status checks and error mapping on top of
 * ApiServiceBase. ValidateResponse turns any non-2xx reply into an exception: it reads the
 * service's error JSON and passes the code to the virtual CreateUserServiceApiException, which
 * subclasses override to choose specific types. ValidateAndParseResponse runs that check before
 * deserializing a success body.
 */
using System;
using GartaVan;
using GartaVan.Response;
using Telrania.Serialization;
using Melretix.Api;
using Melretix.Api.Exceptions;

namespace UserService.API
{
    public abstract class UserServiceApiBase : ApiServiceBase
    {
        protected const string SessionTokenHeader = "sessionToken";

        public UserServiceApiBase(string serviceUrl, IHttpService httpService, IDtoFormatter dtoFormatter)
            : base(serviceUrl, httpService, dtoFormatter)
        {
        }

        protected T ValidateAndParseResponse<T>(HttpResponseWithStringContent response, string methodName)
        {
            ValidateResponse(response, methodName);

            return ParseStringResponse<T>(response);
        }

        protected void ValidateResponse(HttpResponseWithStringContent response, string methodName)
        {
            // Success means exactly 200 through 299; for example, 204 passes, while 199 and 300
            // fail.
            if (200 > response.StatusCode || response.StatusCode >= 300)
            {
                UserServiceErrorResponse serviceError;
                try
                {
                    serviceError = DtoFormatter.Deserialize<UserServiceErrorResponse>(response.Content);
                }
                catch (Exception)
                {
                    // A body that cannot be read as UserServiceErrorResponse becomes a generic
                    // ApiResponseException with no service code.
                    throw new ApiResponseException(response);
                }
                
                throw CreateUserServiceApiException(methodName, serviceError.code, serviceError.message,
                    serviceError.incidentId, response);
            }
        }

        /// <summary>
        /// Throws the plain UserServiceApiException itself; overrides return their specific
        /// exception, and the caller throws it.
        /// </summary>
        protected virtual Exception CreateUserServiceApiException(
            string methodName, int errorCode, string errorDescription, string incidentId, HttpResponseWithStringContent response)
        {
            throw new UserServiceApiException(methodName, errorCode, errorDescription, incidentId, response);
        }
    }
}
