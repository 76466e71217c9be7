// Stands in for Mono.Security.Interface.IMonoSslStream: a TLS stream of a Mono TLS provider.
using System;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace Mono.Security.Interface
{
    /// <summary>
    /// Declares only part of the real interface, which also has server authentication, shutdown and
    /// flush members.
    /// </summary>
    public interface IMonoSslStream : IDisposable
    {
        SslStream SslStream { get; }

        SslProtocols SslProtocol { get; }

        bool CanRead { get; }

        bool CanWrite { get; }

        long Length { get; }

        void SetLength(long value);

        Task AuthenticateAsClientAsync(string targetHost, X509CertificateCollection clientCertificates, SslProtocols enabledSslProtocols, bool checkCertificateRevocation);

        Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken);

        Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken);
    }
}
