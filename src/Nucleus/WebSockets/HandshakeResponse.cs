/*
 * Holds what the server's handshake reply settled, the subprotocol and the extensions header;
 * either is null when the reply lacked that header.
 */
namespace Nucleus.WebSockets
{
    public class HandshakeResponse
    {
        public HandshakeResponse(string subprotocol, string extensions)
        {
            Subprotocol = subprotocol;
            Extensions = extensions;
        }

        public string Subprotocol { get; }

        public string Extensions { get; }
    }
}
