/*
 * Names of the WebSocket permessage-deflate extension and its two no-context-takeover parameters,
 * as used in the handshake.
 */
namespace Nucleus.Transports.Compression
{
    public static class CompressionExtensionConstants
    {
        public const string PerMessageDeflate = "permessage-deflate";
        public const string ClientNoContextTakeover = "client_no_context_takeover";
        public const string ServerNoContextTakeover = "server_no_context_takeover";
    }
}
