namespace Stomp
{
    public enum StompCommand
    {
        /// <summary>
        /// A command this library does not know.
        /// </summary>
        Unknown,
        Connect,
        Connected,
        Send,
        Subscribe,
        Ack,
        Disconnect,
        Message,
        Receipt,
        Error,

        /// <summary>
        /// Not a command on the wire: a heart-beat is a bare end of line.
        /// </summary>
        Heartbeat
    }
}
