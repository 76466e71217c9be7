/*
 * Thrown by LoginServiceApi for error code 10101; it derives from TokenException, so it can be
 * caught with InvalidTokenException.
 */
using GartaVan.Response;

namespace UserService.API.Exceptions.Token
{
    public class TokenExpiredException : TokenException
    {
        public TokenExpiredException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response) 
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
