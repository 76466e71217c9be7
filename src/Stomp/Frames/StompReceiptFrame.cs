/*
 * RECEIPT frame that exposes the receipt-id header, which is null when absent.
 */
namespace Stomp.Frames
{
    public class StompReceiptFrame : StompFrameBase
    {
        public override StompCommand Command => StompCommand.Receipt;

        public string ReceiptId => GetHeader("receipt-id");
    }
}
