/*
 * An exception that carries a message together with the inner exception that caused it.
 */
using System;

namespace Nucleus.WebSockets
{
    public class WebSocketConnectTimeoutException : Exception
    {
        public WebSocketConnectTimeoutException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
