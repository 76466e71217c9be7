/*
 * Thrown by MobileUserRegistrationServiceApi when the registration service replies with error code
 * -186005; it adds nothing else.
 */
using GartaVan.Response;

namespace UserService.API.Registration.Standalone.Exceptions
{
    public class CouldNotGenerateDeviceIdException : UserServiceApiException
    {
        public CouldNotGenerateDeviceIdException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response) 
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
