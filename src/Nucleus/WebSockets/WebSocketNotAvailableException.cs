using System;

namespace Nucleus.WebSockets
{
    /// <summary>
    /// The server answered, but not with a web socket.
    /// </summary>
    public class WebSocketNotAvailableException : Exception
    {
        public WebSocketNotAvailableException(string message) : base(message)
        {
        }
    }
}
