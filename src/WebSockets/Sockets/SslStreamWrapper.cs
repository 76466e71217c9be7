/*
 * Wraps a Mono TLS stream as a Stream and turns its failures into this library's exceptions.
 * Synchronous reads and writes, task-based reads and writes, and client authentication all catch
 * IOException and TlsException and rethrow them as CustomSocketException. For an IOException the
 * inner exception is preferred, and a TLS alert becomes a message with its level, description and
 * readable text. The APM Begin/End methods pass straight through without this translation.
 * Protection reports the negotiated protocol as a SocketProtection.
 */
using System;
using System.IO;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Mono.Security.Interface;

namespace WebSockets.Sockets
{
    public class SslStreamWrapper : Stream
    {
        /// <summary>
        /// Synchronous and APM calls go to this object's SslStream property, while async and
        /// authentication calls go to the IMonoSslStream itself.
        /// </summary>
        private readonly IMonoSslStream _stream;

        public SslStreamWrapper(IMonoSslStream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the negotiated protocol is not None, Tls, Tls11
        /// or Tls12.
        /// </summary>
        public SocketProtection Protection => _stream.SslProtocol.ToProtectionLevel();

        public override bool CanRead => _stream.CanRead;
        public override bool CanSeek => false;
        public override bool CanWrite => _stream.CanWrite;
        /// <summary>
        /// Length and SetLength are forwarded to the inner stream, while Position and Seek always
        /// throw.
        /// </summary>
        public override long Length => _stream.Length;

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            _stream.SetLength(value);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            try
            {
                return _stream.SslStream.Read(buffer, offset, count);
            }
            catch (IOException ex)
            {
                // Unwraps one level: when the IOException has an inner exception, such as a socket
                // error, that inner exception becomes the cause instead of the IOException.
                if (ex.InnerException != null)
                    throw new CustomSocketException(ex.InnerException);
                throw new CustomSocketException(ex);
            }
            catch (global::Mono.Security.Interface.TlsException ex)
            {
                // Alert.GetAlertMessage adds readable text after the raw alert description, and
                // the TlsException is kept as the inner exception.
                throw new CustomSocketException($"TLS {ex.Alert.Level} Alert: {ex.Alert.Description}({Alert.GetAlertMessage(ex.Alert.Description)})", ex);
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                _stream.SslStream.Write(buffer, offset, count);
            }
            catch (IOException ex)
            {
                if (ex.InnerException != null)
                    throw new CustomSocketException(ex.InnerException);
                throw new CustomSocketException(ex);
            }
            catch (global::Mono.Security.Interface.TlsException ex)
            {
                throw new CustomSocketException($"TLS {ex.Alert.Level} Alert: {ex.Alert.Description}({Alert.GetAlertMessage(ex.Alert.Description)})", ex);
            }
        }

        public override async Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            try
            {
                // The cancellation token goes to the Mono stream. Cancellation exceptions are not
                // among the types translated here.
                await _stream.WriteAsync(buffer, offset, count, cancellationToken);
            }
            catch (IOException ex)
            {
                if (ex.InnerException != null)
                    throw new CustomSocketException(ex.InnerException);
                throw new CustomSocketException(ex);
            }
            catch (global::Mono.Security.Interface.TlsException ex)
            {
                throw new CustomSocketException($"TLS {ex.Alert.Level} Alert: {ex.Alert.Description}({Alert.GetAlertMessage(ex.Alert.Description)})", ex);
            }
        }

        public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            try
            {
                return await _stream.ReadAsync(buffer, offset, count, cancellationToken);
            }
            catch (IOException ex)
            {
                if (ex.InnerException != null)
                    throw new CustomSocketException(ex.InnerException);
                throw new CustomSocketException(ex);
            }
            catch (global::Mono.Security.Interface.TlsException ex)
            {
                throw new CustomSocketException($"TLS {ex.Alert.Level} Alert: {ex.Alert.Description}({Alert.GetAlertMessage(ex.Alert.Description)})", ex);
            }
        }

        /// <summary>
        /// The Begin/End methods skip the exception translation, so IOException and TlsException
        /// reach APM callers unchanged.
        /// </summary>
        public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            return _stream.SslStream.BeginRead(buffer, offset, count, callback, state);
        }

        public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            return _stream.SslStream.BeginWrite(buffer, offset, count, callback, state);
        }

        public override void EndWrite(IAsyncResult asyncResult)
        {
            _stream.SslStream.EndWrite(asyncResult);
        }

        public override int EndRead(IAsyncResult asyncResult)
        {
            return _stream.SslStream.EndRead(asyncResult);
        }

        public async Task AuthenticateAsClientAsync(string targetHost, X509CertificateCollection clientCertificates, SocketProtection enabledSocketProtection, bool checkCertificateRevocation)
        {
            try
            {
                // The flags are converted first. For example, Tls12 becomes SslProtocols.Tls12,
                // and a value with none of the TLS flags becomes SslProtocols.None.
                SslProtocols sslProtocols = enabledSocketProtection.ToSslProtocols();
                await _stream.AuthenticateAsClientAsync(targetHost, clientCertificates, sslProtocols, checkCertificateRevocation);
            }
            catch (IOException ex)
            {
                if (ex.InnerException != null)
                    throw new CustomSocketException(ex.InnerException);
                throw new CustomSocketException(ex);
            }
            catch (AuthenticationException ex)
            {
                // AuthenticationException is caught only in this method. It becomes
                // CustomSecureSocketAuthenticationException with the same message, which keeps a
                // rejected handshake apart from transport errors.
                throw new CustomSecureSocketAuthenticationException(ex.Message, ex);
            }
            catch (global::Mono.Security.Interface.TlsException ex)
            {
                throw new CustomSocketException($"TLS {ex.Alert.Level} Alert: {ex.Alert.Description}({Alert.GetAlertMessage(ex.Alert.Description)})", ex);
            }
        }

        /// <summary>
        /// Flush does nothing and is not forwarded to the inner stream.
        /// </summary>
        public override void Flush()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The inner Mono stream is disposed on every call, whatever the disposing flag is.
            _stream.Dispose();
        }
    }
}
