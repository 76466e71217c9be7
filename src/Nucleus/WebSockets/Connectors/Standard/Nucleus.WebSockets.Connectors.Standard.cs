/*
 * Opens a client WebSocket over raw TCP. It resolves the host and tries each address until a
 * socket connects, tunnels through an HTTP proxy when one applies, and adds TLS for wss URIs. It
 * then runs the upgrade handshake under a timeout linked to the caller's token. Failing stages
 * report a stage-specific error to the observer before rethrowing, and on success the stream goes
 * to WebSocketProtocol with the negotiated subprotocol and extensions.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Runtime.ExceptionServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace Nucleus.WebSockets.Connectors.Standard {
    public class DefaultWebSocketConnector : IWebSocketConnector {
        /// <summary>
        /// Passed to AuthenticateAsClientAsync, so negotiation is limited to the TLS 1.0, 1.1 and
        /// 1.2 flags listed here.
        /// </summary>
        private const SslProtocols AllowedSecurityProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;

        private readonly HttpCommunicator _httpCommunicator;
        private readonly IWebSocketConnectorObserver _observer;
        private readonly TimeSpan _handshakeTimeout;

        /// <summary>
        /// The timeout bounds only the handshake step, not DNS, TCP connect, tunneling or TLS; the
        /// default 15000 gives 15 seconds.
        /// </summary>
        public DefaultWebSocketConnector(HttpCommunicator httpCommunicator, IWebSocketConnectorObserver observer, int handshakeTimeoutMs = 15000) {
            _httpCommunicator = httpCommunicator;
            _observer = observer;
            _handshakeTimeout = TimeSpan.FromMilliseconds(handshakeTimeoutMs);
        }

        public async Task<WebSocketConnectResult> Connect(Uri uri, IClientWebSocketOptions options, CancellationToken cancellationToken) {
            var proxy = options.Proxy;
            // When a proxy applies, TCP goes to the proxy's host and port, while the tunnel, TLS
            // and handshake still target the original uri.
            var viaProxy = proxy != null && !proxy.IsBypassed(uri);
            // Any scheme other than "wss" proceeds without TLS.
            var secure = uri.Scheme == "wss";

            var targetUri = viaProxy ? proxy.GetProxy(uri) : uri;

            var socket = await ConnectInternal(targetUri.Host, targetUri.Port, cancellationToken).ConfigureAwait(false);
            // Because the stream owns the socket, disposing it in the final catch also closes the
            // socket.
            Stream stream = new NetworkStream(socket, ownsSocket: true);
            try {
                if (viaProxy) {
                    try {
                        await _httpCommunicator.EstablishTunnel(uri, stream, cancellationToken).ConfigureAwait(false);
                    } catch (WebSocketException) {
                        // WebSocketException passes through without an observer report; other
                        // tunnel failures are reported as InTunnelingBeforeAuth.
                        throw;
                    } catch (Exception ex) {
                        _observer.Error(WebSocketConnectError.InTunnelingBeforeAuth, uri.ToString(), ex);
                        throw;
                    }
                }
                if (secure) {
                    try {
                        // Wrapping the possibly tunneled stream runs TLS end to end with the
                        // target, validated against uri.Host rather than the proxy host.
                        var sslStream = new SslStream(stream);
                        await sslStream.AuthenticateAsClientAsync(
                            uri.Host,
                            options.ClientCertificates,
                            AllowedSecurityProtocols,
                            false)
                            .ConfigureAwait(false);
                        // The stream is replaced only after authentication succeeds, so the
                        // handshake reads and writes through TLS.
                        stream = sslStream;
                    } catch (Exception ex) {
                        _observer.Error(WebSocketConnectError.InSslAuthentication, uri.ToString(), ex);
                        throw;
                    }
                }
                HandshakeResponse handshakeResponse;

                // A separate source lets the cancellation handler tell a timeout apart from
                // cancellation by the caller.
                var timeoutCts = new CancellationTokenSource();
                timeoutCts.CancelAfter(_handshakeTimeout);

                var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token);
                try {
                    handshakeResponse = await _httpCommunicator.Handshake(uri, stream, options, linkedCts.Token).ConfigureAwait(false);
                } catch (WebSocketException) {
                    throw;
                } catch (WebSocketNotAvailableException) {
                    throw;
                } catch (OperationCanceledException canceledEx) {
                    _observer.Error(WebSocketConnectError.Handshake, uri.ToString(), canceledEx);
                    // If 15 seconds elapse first, timeoutCts is cancelled and the caller gets a
                    // WebSocketConnectTimeoutException naming 15 seconds; if the caller cancelled,
                    // the original exception is rethrown.
                    if (timeoutCts.IsCancellationRequested) {
                        throw new WebSocketConnectTimeoutException($"Failed to connect to web socket in {(_handshakeTimeout.TotalSeconds)} seconds", canceledEx);
                    }
                    throw;
                } catch (Exception ex) {
                    _observer.Error(WebSocketConnectError.Handshake, uri.ToString(), ex);
                    throw;
                } finally {
                    // Both sources are disposed whether the handshake succeeds or fails.
                    linkedCts.Dispose();
                    timeoutCts.Dispose();
                }
                return new WebSocketConnectResult(WebSocketProtocol.CreateFromStream(stream, isServer: false,
                    subProtocol: handshakeResponse.Subprotocol, extension: handshakeResponse.Extensions, keepAliveInterval: options.KeepAliveInterval), handshakeResponse.Extensions);
            } catch {
                // Any failure after the socket connects disposes the stream and with it the
                // socket.
                stream.Dispose();
                throw;
            }
        }

        private async Task<Socket> ConnectInternal(string host, int port, CancellationToken cancellationToken) {
            // Addresses are tried in the order DNS returns them.
            var addresses = await Dns.GetHostAddressesAsync(host).ConfigureAwait(false);
            ExceptionDispatchInfo lastException = null;

            foreach (var address in addresses) {
                var socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };

                try {
                    // ConnectAsync here takes no token, so cancellation disposes the socket to
                    // abort it; disposing the registration stops this once connect finishes.
                    using (cancellationToken.Register(s => ((Socket)s).Dispose(), socket)) {
                        try {
                            await socket.ConnectAsync(address, port).ConfigureAwait(false);
                        } catch (ObjectDisposedException ode) when (cancellationToken.IsCancellationRequested) {
                            // https://github.com/dotnet/corefx/issues/24430
                            throw new OperationCanceledException("Operation canceled", ode, cancellationToken);
                        }
                    }

                    // Catches cancellation that arrives just after the connect completes.
                    cancellationToken.ThrowIfCancellationRequested();

                    return socket;
                } catch (OperationCanceledException) {
                    // Cancellation ends the loop at once without trying later addresses or
                    // reporting to the observer.
                    throw;
                } catch (Exception ex) {
                    _observer.Error(WebSocketConnectError.Connect, $"{address}:{port}", ex);
                    socket.Dispose();
                    lastException = ExceptionDispatchInfo.Capture(ex);
                }
            }
            // Rethrows the last address's failure with its original stack; if DNS returned no
            // addresses, nothing was captured and the generic exception below is thrown.
            lastException?.Throw();
            throw new WebSocketException("Unable to connect to the remote server");
        }
    }
}
