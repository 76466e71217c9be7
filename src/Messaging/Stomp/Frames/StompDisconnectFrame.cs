/*
 * DISCONNECT frame with a fixed command; Validate requires no headers, so any header set,
 * including an empty one, passes.
 */
namespace Messaging.Stomp.Frames
{
    public class StompDisconnectFrame : StompFrameBase
    {
        public StompDisconnectFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        public StompDisconnectFrame()
        {
        }
        
        public override StompCommand Command
        {
            get { return StompCommand.Disconnect; }
        }

        public override void Validate()
        {
            
        }
    }
}
