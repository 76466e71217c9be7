/*
 * Builds or reads a STOMP UNSUBSCRIBE frame, which names the subscription to end by the same id
 * header that a SUBSCRIBE frame sets.
 */
namespace Messaging.Stomp.Frames
{
    public class StompUnsubscribeFrame : StompFrameBase
    {
        private const string IdFieldName = "id";

        /// <summary>
        /// Only id is required; no destination is carried.
        /// </summary>
        private static readonly string[] RequiredFields = { IdFieldName };

        public StompUnsubscribeFrame()
        {
        }

        public StompUnsubscribeFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        public override StompCommand Command => StompCommand.Unsubscribe;

        public string SubscriptionId
        {
            get { return Headers[IdFieldName]; }
            set { Headers[IdFieldName] = value; }
        }

        public override void Validate()
        {
            ValidateHasRequiredHeaders(RequiredFields);
        }
    }
}
