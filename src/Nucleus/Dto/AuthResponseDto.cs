/*
 * Plain mutable shapes for an authorization response: a socket session plus transport settings,
 * each with sub-protocols and a free-form parameter map; no field is validated or defaulted.
 */
namespace Nucleus.Dto
{
    public sealed class AuthResponseDto
    {
        public string socketSession;
        public TransportSettings[] transports;
    }

    public sealed class TransportSettings
    {
        public string type;
        public SubProtocolSettings[] subProtocols;
        public System.Collections.Generic.Dictionary<string, object> parameters;
    }

    public sealed class SubProtocolSettings
    {
        public string type;
        public string version;
        public string qualifiedName;
    }
}
