/*
 * Thrown by MobileUserRegistrationServiceApi when the registration service replies with error code
 * -1; it adds nothing further.
 */
using GartaVan.Response;

namespace UserService.API.Exceptions
{
    public class InternalErrorException : UserServiceApiException
    {
        public InternalErrorException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response) 
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
