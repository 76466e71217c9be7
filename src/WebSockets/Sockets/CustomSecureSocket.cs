/*
 * Layers TLS over an insecure socket obtained from a socket factory. Callers first run
 * ConnectAsync, which connects the underlying socket and wraps its stream in a Mono TLS stream,
 * and then Authenticate, which runs the client handshake with the protocol in
 * NegotiationProtection. Until ConnectAsync has run, Stream is null and ActualProtocol has no SSL
 * stream to read from. Timeouts are forwarded to the underlying socket. Certificate selection and
 * validation go through callbacks set in the Mono TLS settings built by the constructor.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Mono.Security.Interface;

namespace WebSockets.Sockets
{
	public class CustomSecureSocket : ISecureSocket
	{
	    private const SocketProtection DefaultSslProtocols = SocketProtection.Tls12;
	    private static readonly ILogger Log = LogManager.GetLogger(nameof(CustomSecureSocket));

        private readonly MonoTlsSettings _monoTlsSettings;
        private readonly ISocket _underlyingSocket;
        private SslStreamWrapper _sslStream;

	    /// <summary>
	    /// Starts at TLS 1.2. Authenticate converts this flag value to SslProtocols, so a combined
	    /// value such as Tls11|Tls12 offers both versions.
	    /// </summary>
	    private SocketProtection _negotiationProtection = DefaultSslProtocols;

        public CustomSecureSocket(ISocketFactory socketFactory)
		{
            _underlyingSocket = socketFactory.GetInsecureSocket();
		    // These settings enable TLS 1.0 through 1.2 and turn on revocation checks, while the
		    // protocols passed at authentication come from NegotiationProtection.
		    _monoTlsSettings = new MonoTlsSettings
		    {
		        CheckCertificateRevocationStatus = true,
                ClientCertificateSelectionCallback = SelectLocalCertificate,
		        EnabledProtocols = TlsProtocols.Tls10Client | TlsProtocols.Tls11Client | TlsProtocols.Tls12Client,
                RemoteCertificateValidationCallback = ValidateRemoteCertificate
		    };
		}

		public TimeSpan? ReceiveTimeout
		{
			get { return _underlyingSocket.ReceiveTimeout; }
			set { _underlyingSocket.ReceiveTimeout = value; }
		}

		public TimeSpan? SendTimeout
		{
			get { return _underlyingSocket.SendTimeout; }
			set { _underlyingSocket.SendTimeout = value; }
		}

		public SocketProtection NegotiationProtection
		{
			get { return _negotiationProtection; }
			set { _negotiationProtection = value; }
		}

		/// <summary>
		/// Maps the negotiated protocol through ToProtectionLevel, which throws for any value other
		/// than None, Tls, Tls11 or Tls12.
		/// </summary>
		public SocketProtection? ActualProtocol => _sslStream.Protection;

        public ISocket UnderlyingSocket => _underlyingSocket;

        public Stream Stream => _sslStream;

		public async Task ConnectAsync(string hostNameOrAddress, int port)
		{
		    Log.Trace("Connecting underlying socket");

		    await _underlyingSocket.ConnectAsync(hostNameOrAddress, port);

		    IMonoSslStream monoSslStream = MonoTlsProviderFactory.GetProvider()
                .CreateSslStream(_underlyingSocket.Stream, true, _monoTlsSettings);

		    _sslStream = new SslStreamWrapper(monoSslStream);
		}

		public async Task Authenticate(string targetHost)
		{
		    Log.Info($"Authenticating secure connection with {NegotiationProtection.ToString()} protocol");

		    // Passes null for client certificates and asks for revocation checking; client
		    // certificate choice still goes through SelectLocalCertificate.
		    await _sslStream.AuthenticateAsClientAsync(targetHost, null, NegotiationProtection, true);

		    Log.Info("Authenticated");
		}

        private X509Certificate SelectLocalCertificate(string targetHost, X509CertificateCollection localCertificates,
            X509Certificate x509Certificate, string[] acceptableIssuers)
        {
            X509Certificate selectedCertificate = null;

            Log.Trace("Selecting client cerfiticate");

            // If the server lists acceptable issuers, the first local certificate whose Issuer
            // string exactly matches one of them is chosen, and otherwise null is returned. With
            // no issuer list, the first local certificate is used. For example, issuers ["CN=A"]
            // with certificates issued by CN=B and then CN=A selects the second one.
            if (acceptableIssuers != null && acceptableIssuers.Length > 0 && localCertificates != null && localCertificates.Count > 0)
            {
                foreach (X509Certificate certificate in localCertificates)
                {
                    string issuer = certificate.Issuer;

                    int index = Array.IndexOf(acceptableIssuers, issuer);
                    if (index != -1)
                    {
                        selectedCertificate = certificate;
                        break;
                    }
                }
            }
            else if (localCertificates != null && localCertificates.Count > 0)
            {
                selectedCertificate = localCertificates[0];
            }

            Log.Trace($"Selected client certificate: {selectedCertificate}");

            return selectedCertificate;
        }

        private bool ValidateRemoteCertificate(string targetHost, X509Certificate certificate, X509Chain chain, MonoSslPolicyErrors sslPolicyErrors)
        {
            Log.Trace($"Validating remote certificate: {certificate}");

            // Only a result with no policy error flags is accepted; any error, whatever its kind,
            // rejects the certificate and fails the handshake.
            if (sslPolicyErrors == MonoSslPolicyErrors.None)
            {
                Log.Info("Remote certificate validation successful");
                return true;
            }
            Log.Info($"Remote certificate validation failed: {sslPolicyErrors.ToString()}");

            return false;
        }

        public Task DisconnectAsync()
		{
			if (_underlyingSocket == null)
			{
				throw new CustomSocketException("Not connected, nothing to disconnect",
					CustomSocketError.NotConnected);
			}

		    // The TLS layer is closed first, if one was created, and then the socket beneath it is
		    // disconnected.
		    _sslStream?.Close();

		    Log.Trace("Disconnecting underlying socket");

		    return _underlyingSocket.DisconnectAsync();
		}

		public void Close()
		{
			Log.Trace("Closing");

			Log.Trace("Closing SSL stream");
			_sslStream?.Close();

			Log.Trace("Closing underlying socket");
			_underlyingSocket.Close();
		}

		public void Dispose()
		{
			Log.Trace("Disposing");

			Log.Trace("Disposing SSL stream");

			// A failure while disposing the SSL stream is logged and swallowed, so the underlying
			// socket is still disposed afterwards.
			try
			{
				_sslStream?.Dispose();
			}
			catch (Exception e)
			{
				Log.Error("Disposing SSL stream failed", e);
			}

			Log.Trace("Disposing underlying socket");
			_underlyingSocket.Dispose();
		}
	}
}
