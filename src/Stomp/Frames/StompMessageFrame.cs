/*
 * MESSAGE frame that exposes the message-id header, which is null when absent.
 */
namespace Stomp.Frames
{
    public class StompMessageFrame : StompFrameBase
    {
        public override StompCommand Command => StompCommand.Message;

        public string MessageId => GetHeader("message-id");
    }
}
