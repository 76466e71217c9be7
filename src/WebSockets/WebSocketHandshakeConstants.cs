namespace WebSockets
{
    internal static class WebSocketHandshakeConstants
    {
        public const string ProtocolHeaderName = "Sec-WebSocket-Protocol";

        public static readonly char[] ProtocolSeparators = { ',' };
    }
}
