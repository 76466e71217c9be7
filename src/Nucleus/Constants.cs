/*
 * Shared string literals for building connection addresses and requests: URI schemes and their
 * delimiter, the socket session header name, the values that name each transport type, and the
 * query parameter names that carry transport type, sub-protocol, socket session and request id.
 */
namespace Nucleus
{
    internal static class Constants
    {
        public const string WsUriScheme = "ws";
        public const string WssUriScheme = "wss";
        public const string HttpUriScheme = "http";
        public const string HttpsUriScheme = "https";
        public const string SchemeDelimiter = "://";
        public const string SocketSessionHeader = "mgp-socket-session";
        public const string WebSocketTransportTypeValue = "websocket";
        public const string HttpLongPollingTransportTypeValue = "long-polling";

        public const string TransportTypeQueryParam = "transport_type";
        public const string TransportSubProtocolQueryParam = "transport_sub_protocol";
        public const string SocketSessionQueryParam = "socket_session";
        public const string RequestIdQueryParam = "rid";
    }
}
