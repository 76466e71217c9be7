/*
 * SUBSCRIBE frame that maps its properties onto the destination, id and ack headers.
 */
namespace Stomp.Frames
{
    public class StompSubscribeFrame : StompFrameBase
    {
        public override StompCommand Command => StompCommand.Subscribe;

        public string Destination
        {
            get => GetHeader("destination");
            set => Headers["destination"] = value;
        }

        public string SubscriptionId
        {
            get => GetHeader("id");
            set => Headers["id"] = value;
        }

        public StompAcknowledgeMode AcknowledgeMode
        {
            // The wire name comes from AcknowledgeModeNames, so Individual becomes
            // "client-individual"; the property has no getter.
            set => Headers["ack"] = StompConstants.AcknowledgeModeNames[value];
        }
    }
}
