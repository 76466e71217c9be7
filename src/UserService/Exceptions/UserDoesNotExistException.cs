/*
 * Service error for a user that does not exist; a plain subclass forwarding the response details
 * to UserServiceApiException.
 */
using GartaVan.Response;
using UserService.API;

namespace UserService.Exceptions
{
	public class UserDoesNotExistException : UserServiceApiException
	{
		public UserDoesNotExistException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response)
			: base(methodName, errorCode, errorDescription, incidentId, response) { }
	}
}
