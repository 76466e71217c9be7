/*
 * Thrown by LoginServiceApi for error code 10104; it derives from TokenException, so it can be
 * caught with TokenExpiredException.
 */
using GartaVan.Response;

namespace UserService.API.Exceptions.Token
{
    public class InvalidTokenException : TokenException
    {
        public InvalidTokenException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response) 
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
