// Stands in for the IMonoSslStream a Mono TLS provider makes: a System.Net.Security.SslStream whose callbacks are those of the settings.
using System.IO;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace Mono.Security.Interface
{
    internal sealed class MonoSslStream : IMonoSslStream
    {
        private readonly MonoTlsSettings _settings;
        private string _targetHost;

        public MonoSslStream(Stream innerStream, bool leaveInnerStreamOpen, MonoTlsSettings settings)
        {
            _settings = settings;
            SslStream = new SslStream(new NoZeroByteReadStream(innerStream, leaveInnerStreamOpen), false, ValidateRemoteCertificate, SelectLocalCertificate);
        }

        public SslStream SslStream { get; }

        public SslProtocols SslProtocol => SslStream.SslProtocol;

        public bool CanRead => SslStream.CanRead;

        public bool CanWrite => SslStream.CanWrite;

        public long Length => SslStream.Length;

        public void SetLength(long value) => SslStream.SetLength(value);

        public Task AuthenticateAsClientAsync(string targetHost, X509CertificateCollection clientCertificates, SslProtocols enabledSslProtocols, bool checkCertificateRevocation)
        {
            _targetHost = targetHost;
            return SslStream.AuthenticateAsClientAsync(targetHost, clientCertificates, enabledSslProtocols, checkCertificateRevocation);
        }

        public Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) => SslStream.ReadAsync(buffer, offset, count, cancellationToken);

        public Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) => SslStream.WriteAsync(buffer, offset, count, cancellationToken);

        public void Dispose() => SslStream.Dispose();

        private bool ValidateRemoteCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            var callback = _settings?.RemoteCertificateValidationCallback;
            return callback == null ? sslPolicyErrors == SslPolicyErrors.None : callback(_targetHost, certificate, chain, (MonoSslPolicyErrors) sslPolicyErrors);
        }

        private X509Certificate SelectLocalCertificate(object sender, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
        {
            var callback = _settings?.ClientCertificateSelectionCallback;
            return callback?.Invoke(targetHost, localCertificates, remoteCertificate, acceptableIssuers);
        }
    }
}
