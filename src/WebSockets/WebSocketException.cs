using System;

namespace WebSockets
{
    public class WebSocketException : Exception
    {
        public WebSocketException(string message) : base(message)
        {
        }

        public WebSocketException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public WebSocketExceptionSeverity Severity { get; set; } = WebSocketExceptionSeverity.MustDisconnect;
    }
}
