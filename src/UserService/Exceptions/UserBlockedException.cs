/*
 * Service error for a blocked user; a plain subclass passing every response detail to
 * UserServiceApiException.
 */
using GartaVan.Response;
using UserService.API;

namespace UserService.Exceptions
{
	public class UserBlockedException : UserServiceApiException
	{
		public UserBlockedException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response)
			: base(methodName, errorCode, errorDescription, incidentId, response) { }
	}
}
