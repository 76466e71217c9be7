/*
 * Builds or reads a STOMP SEND frame, storing destination and content-type directly in the header
 * collection through settable properties.
 */
namespace Messaging.Stomp.Frames
{
    public class StompSendFrame : StompFrameBase
    {
        private const string DestinationFieldName = "destination";
        private const string ContentTypeFieldName = "content-type";

        /// <summary>
        /// Only destination is required; content-type may stay unset and the frame still passes
        /// Validate.
        /// </summary>
        private static readonly string[] RequiredFields = { DestinationFieldName };

        public StompSendFrame()
        {
        }

        public StompSendFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        public override StompCommand Command => StompCommand.Send;

        public string Destination
        {
            get { return Headers[DestinationFieldName]; }
            set { Headers[DestinationFieldName] = value; }
        }

        public string ContentType
        {
            get { return Headers[ContentTypeFieldName]; }
            set { Headers[ContentTypeFieldName] = value; }
        }

        public override void Validate()
        {
            ValidateHasRequiredHeaders(RequiredFields);
        }
    }
}
