/*
 * Exception for a response that arrived but whose content could not be used, keeping that
 * response. ApiServiceBase throws it with the deserialization error as the inner exception.
 */
using System;
using GartaVan.Response;

namespace Melretix.Api.Exceptions
{
    public class InvalidApiResponseException : Exception
    {
        public HttpResponse Response { get; }

        /// <summary>
        /// No message is passed, so the base Exception default message applies.
        /// </summary>
        public InvalidApiResponseException(HttpResponse response)
        {
            Response = response;
        }

        public InvalidApiResponseException(HttpResponse response, string message) : base(message)
        {
            Response = response;
        }

        public InvalidApiResponseException(HttpResponse response, string message, Exception innerException) : base(
            message, innerException)
        {
            Response = response;
        }
    }
}
