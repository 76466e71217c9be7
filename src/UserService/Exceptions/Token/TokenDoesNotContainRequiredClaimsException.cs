/*
 * Token error for a token lacking required claims; adds no members and forwards all response
 * details to TokenException.
 */
using GartaVan.Response;
using UserService.API.Exceptions;
using UserService.API.Exceptions.Token;

namespace UserService.Exceptions.Token
{
	public class TokenDoesNotContainRequiredClaimsException : TokenException
	{
		public TokenDoesNotContainRequiredClaimsException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response)
			: base(methodName, errorCode, errorDescription, incidentId, response) { }
	}
}
