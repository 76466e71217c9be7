/*
 * Lists the acknowledgement modes a STOMP subscription can ask for.
 */
namespace Messaging.Stomp
{
    public enum StompAcknowledgeMode
    {
        Auto,
        Client,
        ClientIndividual
    }
}
