namespace Nucleus.WebSockets
{
    public class WebSocketConnectResult
    {
        public WebSocketConnectResult(ExtWebSocket webSocket, string extensions)
        {
            WebSocket = webSocket;
            Extensions = extensions;
        }

        public ExtWebSocket WebSocket { get; }

        /// <summary>
        /// The Sec-WebSocket-Extensions the server answered with, or null.
        /// </summary>
        public string Extensions { get; }
    }
}
