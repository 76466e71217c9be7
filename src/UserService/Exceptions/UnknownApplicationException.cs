using GartaVan.Response;
using UserService.API;

namespace UserService.Exceptions
{
	/// <summary>
	/// Errors related to the client application (client name and signature).
	/// </summary>
	public class UnknownApplicationException : UserServiceApiException
	{
		/// <summary>
		/// Service error for an unrecognised client name or signature; carries the error code,
		/// incident id and response.
		/// </summary>
		public UnknownApplicationException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response)
			: base(methodName, errorCode, errorDescription, incidentId, response) { }
	}
}
