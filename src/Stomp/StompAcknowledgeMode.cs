/*
 * Acknowledgement modes for a subscription, written as ack header values through StompConstants.
 */
namespace Stomp
{
    public enum StompAcknowledgeMode
    {
        Auto,
        Client,
        Individual
    }
}
