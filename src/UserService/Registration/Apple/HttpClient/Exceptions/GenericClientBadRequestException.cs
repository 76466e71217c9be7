/*
 * Exception type for service error code 10100, which the Apple registration client returns for a
 * generic bad request. It adds no behaviour beyond its base class.
 */
using GartaVan.Response;
using UserService.API;

namespace UserService.Registration.Apple.HttpClient.Exceptions
{
    public class GenericClientBadRequestException : UserServiceApiException
    {
        public GenericClientBadRequestException(string methodName, int errorCode, string errorDescription, string incidentId, HttpResponse response) 
            : base(methodName, errorCode, errorDescription, incidentId, response)
        {
        }
    }
}
