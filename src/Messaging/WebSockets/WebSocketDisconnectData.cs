using WebSockets;

namespace Messaging.WebSockets
{
    /// <summary>
    /// What the closing handshake says; both parts may be left empty.
    /// </summary>
    public struct WebSocketDisconnectData
    {
        public readonly WebSocketCloseStatus? CloseStatus;
        public readonly string Reason;

        public WebSocketDisconnectData(WebSocketCloseStatus? closeStatus, string reason)
        {
            CloseStatus = closeStatus;
            Reason = reason;
        }
    }
}
