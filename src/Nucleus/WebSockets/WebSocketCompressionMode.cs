namespace Nucleus.WebSockets
{
    public enum WebSocketCompressionMode
    {
        None,

        /// <summary>
        /// The server accepted permessage-deflate.
        /// </summary>
        Negotiated
    }
}
