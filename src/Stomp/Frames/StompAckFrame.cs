namespace Stomp.Frames
{
    public class StompAckFrame : StompFrameBase
    {
        public override StompCommand Command => StompCommand.Ack;

        /// <summary>
        /// The ack header of the MESSAGE being acknowledged.
        /// </summary>
        public string Id
        {
            get => GetHeader("id");
            set => Headers["id"] = value;
        }

        public string SubscriptionId
        {
            get => GetHeader("subscription");
            set => Headers["subscription"] = value;
        }
    }
}
