/*
 * Thrown by LoginServiceApi when the login service replies with error code 10108; it adds nothing
 * to its base.
 */
using GartaVan.Response;

namespace UserService.API.Exceptions
{
    public class UnsupportedClientVersionException : UserServiceApiException
    {
        public UnsupportedClientVersionException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response) 
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
