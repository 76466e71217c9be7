/*
 * Shared header accessors and validation for acknowledgement frames: subscription, message-id and
 * the optional transaction are read and written straight through the frame's Headers collection,
 * and Validate requires only the first two.
 */
namespace Messaging.Stomp.Frames
{
    public abstract class StompAckBaseFrame : StompFrameBase
    {
        private const string AckSubscriptionIdFieldName = "subscription";
        private const string AckMessageIdFieldName = "message-id";
        private const string AckTransactionFieldName = "transaction";

        /// <summary>
        /// Transaction is left out of this list, so a frame without it still validates.
        /// </summary>
        private static readonly string[] RequiredFields = { AckSubscriptionIdFieldName, AckMessageIdFieldName };

        protected StompAckBaseFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        protected StompAckBaseFrame()
        {
        } 

        public string SubscriptionId
        {
            get { return Headers[AckSubscriptionIdFieldName]; }
            set { Headers[AckSubscriptionIdFieldName] = value; }
        }

        public string MessageId
        {
            get { return Headers[AckMessageIdFieldName]; }
            set { Headers[AckMessageIdFieldName] = value; }
        }

        public string Transaction
        {
            get { return Headers[AckTransactionFieldName]; }
            set { Headers[AckTransactionFieldName] = value; }
        }

        /// <summary>
        /// Delegates to the base class's required-header check with subscription and message-id.
        /// </summary>
        public override void Validate()
        {
            ValidateHasRequiredHeaders(RequiredFields);
        }
    }
}
