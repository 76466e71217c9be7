using System.Net.WebSockets;

namespace Nucleus.WebSockets
{
    /// <summary>
    /// A receive result that also tells whether the message was sent compressed (RSV1 set on its
    /// first frame); every fragment of a message carries the same flag.
    /// </summary>
    public class ExtWebSocketReceiveResult : WebSocketReceiveResult
    {
        public ExtWebSocketReceiveResult(int count, WebSocketMessageType messageType, bool endOfMessage, WebSocketCloseStatus? closeStatus, string closeStatusDescription, bool isCompressed)
            : base(count, messageType, endOfMessage, closeStatus, closeStatusDescription)
        {
            IsCompressed = isCompressed;
        }

        public bool IsCompressed { get; }
    }
}
