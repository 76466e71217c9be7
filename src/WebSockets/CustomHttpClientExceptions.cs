/*
 * Defines a general exception and a proxy-specific subtype, each passing its message and optional
 * inner exception straight to the base constructor.
 */
using System;
namespace WebSockets
{
	public class CustomHttpClientException : Exception
    {
        public CustomHttpClientException (string message) : base(message) {}
        public CustomHttpClientException (string message, Exception innerException) : base(message, innerException) {}
    }

    /// <summary>
    /// Derives from the general exception, so any handler catching it also catches this one.
    /// </summary>
    public class CustomHttpClientProxyException : CustomHttpClientException
    {
        public CustomHttpClientProxyException (string message) : base(message) {}
        public CustomHttpClientProxyException (string message, Exception innerException) : base(message, innerException) {}
    }

}
