/*
 * Narrows the raw messenger to STOMP messages, adding no members.
 */
namespace Messaging.Stomp
{
    public interface IStompMessenger : IRawMessenger<StompMessage>
    {
    }
}
