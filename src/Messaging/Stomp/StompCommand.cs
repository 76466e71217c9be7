/*
 * Lists the STOMP frame commands, both those a client sends and the server's replies.
 */
namespace Messaging.Stomp
{
    public enum StompCommand
    {
        Send,
        Subscribe,
        Unsubscribe,
        Begin,
        Commit,
        Abort,
        Ack,
        NAck,
        Disconnect,
        Connect,
        Stomp,
        Connected,
        Message,
        Receipt,
        Error
    }
}
