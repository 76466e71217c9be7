/*
 * Thrown by MobileUserRegistrationServiceApi when the registration service replies with error code
 * -186003; it adds nothing.
 */
using GartaVan.Response;

namespace UserService.API.Registration.Standalone.Exceptions
{
    public class UserCredentialDoesNotExist : UserServiceApiException
    {
        public UserCredentialDoesNotExist(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response) 
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
