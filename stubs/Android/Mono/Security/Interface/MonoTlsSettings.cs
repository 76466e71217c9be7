// Stands in for Mono.Security.Interface.MonoTlsSettings: the settings a Mono TLS stream is made with.
namespace Mono.Security.Interface
{
    public sealed class MonoTlsSettings
    {
        public bool CheckCertificateRevocationStatus { get; set; }

        public MonoLocalCertificateSelectionCallback ClientCertificateSelectionCallback { get; set; }

        public TlsProtocols? EnabledProtocols { get; set; }

        public MonoRemoteCertificateValidationCallback RemoteCertificateValidationCallback { get; set; }
    }
}
