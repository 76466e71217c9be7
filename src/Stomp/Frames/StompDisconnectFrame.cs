/*
 * Typed DISCONNECT frame that adds nothing beyond the base frame's headers and body.
 */
namespace Stomp.Frames
{
    public class StompDisconnectFrame : StompFrameBase
    {
        public override StompCommand Command => StompCommand.Disconnect;
    }
}
