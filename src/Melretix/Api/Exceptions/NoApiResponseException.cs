/*
 * Exception for a request that got no HTTP response at all, so unlike the other two it holds no
 * response object.
 */
using System;

namespace Melretix.Api.Exceptions
{
    public class NoApiResponseException : Exception
    {
        public NoApiResponseException() : base()
        {
        }

        public NoApiResponseException(string message) : base(message)
        {
        }

        public NoApiResponseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
