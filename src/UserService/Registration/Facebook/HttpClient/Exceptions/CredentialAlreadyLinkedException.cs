/*
 * Exception that FacebookUserRegistrationServiceApi creates for service error code 20103; it adds
 * no members and forwards every argument to UserServiceApiException.
 */
using GartaVan.Response;
using UserService.API;

namespace UserService.Registration.Facebook.HttpClient.Exceptions
{
    public class CredentialAlreadyLinkedException : UserServiceApiException
    {
        public CredentialAlreadyLinkedException(string methodName, int errorCode, string errorDescription, string incidentId,
            HttpResponse response) : base(methodName,
            errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
