/*
 * Exception that FacebookUserRegistrationServiceApi creates for service error code 10104; it adds
 * no members and forwards every argument to UserServiceApiException.
 */
using GartaVan.Response;
using UserService.API;

namespace UserService.Registration.Facebook.HttpClient.Exceptions
{
    public class ConnectedWithDifferentFacebookAccountException : UserServiceApiException
    {
        public ConnectedWithDifferentFacebookAccountException(string methodName, int errorCode, string errorDescription,
            string incidentId, HttpResponse response)
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
