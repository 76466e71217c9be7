/*
 * Builds or reads a STOMP SUBSCRIBE frame; destination, id and ack live as headers, and the ack
 * mode is mapped to and from its header text through two StompConstants tables.
 */
namespace Messaging.Stomp.Frames
{
    public class StompSubscribeFrame : StompFrameBase
    {
        private const string DestinationFieldName = "destination";
        private const string IdFieldName = "id";
        private const string AckFieldName = "ack";

        /// <summary>
        /// ack is not required, because a missing header reads as Auto.
        /// </summary>
        private static readonly string[] RequiredFields = { DestinationFieldName, IdFieldName };

        public StompSubscribeFrame()
        {
        }

        public StompSubscribeFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        public override StompCommand Command => StompCommand.Subscribe;

        public string Destination
        {
            get { return Headers[DestinationFieldName]; }
            set { Headers[DestinationFieldName] = value; }
        }

        public string SubscriptionId
        {
            get { return Headers[IdFieldName]; }
            set { Headers[IdFieldName] = value; }
        }

        /// <summary>
        /// Auto when the header is absent, as the protocol says.
        /// </summary>
        public StompAcknowledgeMode AcknowledgeMode
        {
            get
            {
                var value = Headers[AckFieldName];
                // A value the reverse table doesn't know also reads as Auto, the same as a missing
                // header.
                return value != null && StompConstants.AcknowledgeModeReverseLookup.TryGetValue(value, out var mode) ? mode : StompAcknowledgeMode.Auto;
            }
            // The setter writes the table's text for the mode, so reading it back goes through the
            // reverse table.
            set { Headers[AckFieldName] = StompConstants.AcknowledgeModeValues[value]; }
        }

        public override void Validate()
        {
            ValidateHasRequiredHeaders(RequiredFields);
        }
    }
}
