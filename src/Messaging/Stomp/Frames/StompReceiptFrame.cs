/*
 * Wraps the headers of a STOMP RECEIPT frame; its one field, receipt-id, is read-only and is the
 * only header Validate demands.
 */
namespace Messaging.Stomp.Frames
{
    public class StompReceiptFrame : StompFrameBase
    {
        private const string ReceiptIdFieldName = "receipt-id";

        private static readonly string[] RequiredFields = { ReceiptIdFieldName };

        public StompReceiptFrame()
        {
        }

        public StompReceiptFrame(StompHeaderCollection headers) : base(headers)
        {
        }

        public override StompCommand Command => StompCommand.Receipt;

        public string ReceiptId => Headers[ReceiptIdFieldName];

        public override void Validate()
        {
            ValidateHasRequiredHeaders(RequiredFields);
        }
    }
}
