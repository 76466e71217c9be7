/*
 * Exception created for service error code 10103; it adds no members, and the access-token
 * registration decorator's retry predicate accepts it.
 */
using GartaVan.Response;
using UserService.API;

namespace UserService.Registration.Facebook.HttpClient.Exceptions
{
    public class FacebookApiErrorException : UserServiceApiException
    {
        public FacebookApiErrorException(string methodName, int errorCode, string errorDescription, string incidentId,
            HttpResponse response)
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
