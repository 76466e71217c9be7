/*
 * Names the kinds of WebSocket frame a message can carry.
 */
namespace WebSockets
{
    public enum WebSocketMessageType
    {
        Text,
        Binary,
        Close,
        Ping,
        Pong
    }
}
