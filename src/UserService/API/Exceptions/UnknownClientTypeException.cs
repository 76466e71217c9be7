/*
 * Thrown by LoginServiceApi when the login service replies with error code 10107; it adds nothing
 * to its base.
 */
using GartaVan.Response;

namespace UserService.API.Exceptions
{
    public class UnknownClientTypeException : UserServiceApiException
    {
        public UnknownClientTypeException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response) 
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
