/*
 * Exception for a response whose status code was not accepted; it keeps the whole response. The
 * one-argument constructor builds its message from the status code: four codes have fixed texts,
 * and every other code uses its HttpStatusCode name.
 */
using System;
using System.Net;
using GartaVan.Response;

namespace Melretix.Api.Exceptions
{
    public class ApiResponseException : Exception
    {
        public HttpResponse Response { get; }

        public ApiResponseException(HttpResponse response) : base(GetResponseMessage(response))
        {
            Response = response;
        }

        public ApiResponseException(HttpResponse response, string message) : base(message)
        {
            Response = response;
        }

        private static string GetResponseMessage(HttpResponse stringResponse)
        {
            switch (stringResponse.StatusCode)
            {
                case 401: return "Unauthorized";
                case 403: return "Forbidden";
                case 404: return "Not Found";
                case 500: return "Internal server error";
                // Example: 400 gives "BadRequest"; a code with no matching enum member gives its
                // digits.
                default: return ((HttpStatusCode) stringResponse.StatusCode).ToString();
            }
        }
    }
}
