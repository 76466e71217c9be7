/*
 * The ways a web socket connection can end, one per member.
 */
namespace WebSockets
{
    public enum CloseReason
    {
        ClientClosedConnection,
        ClosingHandshakeReceived,
        ClosingHandshakeSent,
        ConnectionFailed
    }
}
