using System;

namespace WebSockets.Sockets
{
    /// <summary>
    /// The TLS handshake was rejected, as opposed to a failure of the connection itself.
    /// </summary>
    public class CustomSecureSocketAuthenticationException : CustomSocketException
    {
        public CustomSecureSocketAuthenticationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
