/*
 * Concrete ACK frame with a fixed command; all header handling comes from the acknowledgement
 * base.
 */
namespace Messaging.Stomp.Frames
{
    public class StompAckFrame : StompAckBaseFrame
    {
        public override StompCommand Command => StompCommand.Ack;

        public StompAckFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        public StompAckFrame()
        {
        }
    }
}
