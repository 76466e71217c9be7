// Stands in for Mono.Security.Interface.AlertDescription (TLS alert descriptions, RFC 5246 7.2).
namespace Mono.Security.Interface
{
    /// <summary>
    /// Names only ten alerts; the real enum also lists the other TLS alerts, such as DecodeError
    /// and AccessDenied.
    /// </summary>
    public enum AlertDescription : byte
    {
        CloseNotify = 0,
        UnexpectedMessage = 10,
        BadRecordMAC = 20,
        HandshakeFailure = 40,
        BadCertificate = 42,
        CertificateExpired = 45,
        CertificateUnknown = 46,
        UnknownCA = 48,
        ProtocolVersion = 70,
        InternalError = 80
    }
}
