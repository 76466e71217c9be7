using System;

namespace Nucleus.WebSockets
{
    public interface IWebSocketConnectorObserver
    {
        /// <summary>
        /// Told of every failed step; target is the address the step was for.
        /// </summary>
        void Error(WebSocketConnectError error, string target, Exception exception);
    }
}
