namespace Messaging.Stomp.Frames
{
    /// <summary>
    /// NACK frame; all headers and validation come from StompAckBaseFrame.
    /// </summary>
    public class StompNAckFrame : StompAckBaseFrame
    {
        public override StompCommand Command => StompCommand.NAck;

        public StompNAckFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        public StompNAckFrame()
        {
        }
    }
}
