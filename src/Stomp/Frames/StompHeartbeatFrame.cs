/*
 * Heartbeat frame; Create never builds it and maps Heartbeat to StompGenericFrame instead.
 */
namespace Stomp.Frames
{
    public class StompHeartbeatFrame : StompFrameBase
    {
        public override StompCommand Command => StompCommand.Heartbeat;
    }
}
