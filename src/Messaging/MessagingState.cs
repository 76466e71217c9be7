/*
 * Lists the states a messaging connection moves through, from connecting to closing.
 */
namespace Messaging
{
    public enum MessagingState
    {
        Disconnected,
        Connecting,
        Connected,
        ConnectAttemptFailed,
        Reconnecting,
        ReconnectFailed,
        Disconnecting,
        Closing
    }
}
