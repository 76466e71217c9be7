/*
 * Wraps one decoded message; a handler sets Handled to keep Received from being raised.
 */
namespace Nucleus.Protocols
{
    public class MessageReceivedArgs<TMessage>
    {
        public readonly TMessage Message;
        public bool Handled;

        public MessageReceivedArgs(TMessage message)
        {
            Message = message;
        }
    }
}
