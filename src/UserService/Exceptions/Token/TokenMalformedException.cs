/*
 * Token error for a malformed token; like the other token exceptions it only forwards the response
 * details to TokenException.
 */
using GartaVan.Response;
using UserService.API.Exceptions;
using UserService.API.Exceptions.Token;

namespace UserService.Exceptions.Token
{
	public class TokenMalformedException : TokenException
	{
		public TokenMalformedException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response)
			: base(methodName, errorCode, errorDescription, incidentId, response) { }
	}
}
