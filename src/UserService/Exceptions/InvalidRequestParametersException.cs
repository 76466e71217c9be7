/*
 * Service error for rejected request parameters; adds nothing and passes every argument to
 * UserServiceApiException.
 */
using GartaVan.Response;
using UserService.API;

namespace UserService.Exceptions
{
	public class InvalidRequestParametersException : UserServiceApiException
	{
		public InvalidRequestParametersException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response)
			: base(methodName, errorCode, errorDescription, incidentId, response) { }
	}
}
