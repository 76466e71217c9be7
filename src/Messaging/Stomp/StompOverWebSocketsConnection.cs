/*
 * Binds the generic STOMP connection to WebSocket connect and disconnect data; the constructor
 * passes all four dependencies straight to the base and adds no behavior.
 */
using JetBrains.Annotations;
using Messaging.WebSockets;

namespace Messaging.Stomp
{
    public class StompOverWebSocketsConnection :
        StompConnection<WebSocketConnectData, WebSocketDisconnectData>,
        IStompOverWebSocketsConnection
    {
        public StompOverWebSocketsConnection([NotNull] IStompSettings settings, [NotNull] IStompSender sender, [NotNull] IConnection<WebSocketConnectData, WebSocketDisconnectData> underlyingConnection, [NotNull] IAdditionalDataProvider additionalDataProvider) : base(settings, sender, underlyingConnection, additionalDataProvider)
        {
        }
    }
}
