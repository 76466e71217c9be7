/*
 * Token error for an untrusted client; it declares no state of its own and forwards the response
 * details to TokenException.
 */
using GartaVan.Response;
using UserService.API.Exceptions;
using UserService.API.Exceptions.Token;

namespace UserService.Exceptions.Token
{
	public class TokenUntrustedClientException : TokenException
	{
		public TokenUntrustedClientException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response)
			: base(methodName, errorCode, errorDescription, incidentId, response) { }
	}
}
