using Messaging.WebSockets;

namespace Messaging.Stomp
{
    public interface IStompOverWebSocketsConnection : IConnection<WebSocketConnectData, WebSocketDisconnectData>
    {
        /// <summary>
        /// The id of the subscription made on connect.
        /// </summary>
        string SubscriptionId { get; }
    }
}
