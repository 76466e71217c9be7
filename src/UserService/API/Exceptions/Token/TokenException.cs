/*
 * Abstract base for TokenExpiredException and InvalidTokenException, so one catch of
 * TokenException handles both token error codes.
 */
using GartaVan.Response;

namespace UserService.API.Exceptions.Token
{
    public abstract class TokenException : UserServiceApiException
    {
        public TokenException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response) 
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
