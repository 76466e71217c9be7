/*
 * Wraps the headers of a received STOMP MESSAGE frame and reads each field straight from the
 * header collection on every access.
 */
namespace Messaging.Stomp.Frames
{
    public class StompMessageFrame : StompFrameBase
    {
        private const string DestinationFieldName = "destination";
        private const string MessageIdFieldName = "message-id";
        private const string SubscriptionFieldName = "subscription";
        private const string AckFieldName = "ack";

        /// <summary>
        /// Validate demands only these three, so a frame without an ack header still passes.
        /// </summary>
        private static readonly string[] RequiredFields = { DestinationFieldName, MessageIdFieldName, SubscriptionFieldName };

        public StompMessageFrame()
        {
        }

        public StompMessageFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        public override StompCommand Command => StompCommand.Message;

        /// <summary>
        /// The properties have no setters; a frame of this kind is read from its headers rather
        /// than filled in through them.
        /// </summary>
        public string Destination => Headers[DestinationFieldName];

        public string MessageId => Headers[MessageIdFieldName];

        public string SubscriptionId => Headers[SubscriptionFieldName];

        /// <summary>
        /// The id to acknowledge with in STOMP 1.2; null in older versions.
        /// </summary>
        public string Ack => Headers[AckFieldName];

        public override void Validate()
        {
            ValidateHasRequiredHeaders(RequiredFields);
        }
    }
}
