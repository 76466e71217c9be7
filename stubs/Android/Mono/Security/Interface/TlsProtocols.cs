// Stands in for Mono.Security.Interface.TlsProtocols (the TLS versions a Mono TLS provider may use).
using System;

namespace Mono.Security.Interface
{
    [Flags]
    public enum TlsProtocols
    {
        Zero = 0,
        Tls10Client = 0x80,
        Tls11Client = 0x200,
        Tls12Client = 0x800
    }
}
