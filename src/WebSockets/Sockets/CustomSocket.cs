/*
 * Wraps a client TCP socket: ConnectAsync resolves a host, tries each resolved endpoint in turn,
 * and on the first success keeps the socket and exposes it through Stream. Asynchronous connect
 * and disconnect borrow SocketAsyncEventArgs from a pool owned by this instance. Timeouts are held
 * in fields so they can be set before a socket exists and applied once one is created or whenever
 * they change. After DisconnectAsync the socket is closed and the reference cleared, so a later
 * ConnectAsync builds a new one. Close and disposal release the pool, the stream and the socket.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using WebSockets;

namespace WebSockets.Sockets
{
    public sealed class CustomSocket : ISocket, IDisposable
    {
        private static readonly ILogger Log = LogManager.GetLogger("CustomSocket");
        private readonly Pool<SocketAsyncEventArgs> _argsPool;
        private const int InitialArgsPoolCount = 2;
        /// <summary>
        /// Passed to DisconnectAsyncExt as DisconnectReuseSocket; the socket is closed right after
        /// disconnecting regardless.
        /// </summary>
        private const bool Reuse = false;
        /// <summary>
        /// Formats a connect failure as the inner message followed by the endpoint in brackets,
        /// e.g. "message [endpoint]".
        /// </summary>
        private const string ConnectrErrorFormat = "{0} [{1}]";

        public CustomSocket()
        {
            // The pool is given the initial count, a callback that disposes args and a factory for
            // new ones.
            _argsPool = new Pool<SocketAsyncEventArgs>(InitialArgsPoolCount, args => args.Dispose(), () => new SocketAsyncEventArgs());
        }

        public async Task ConnectAsync(string hostNameOrAddress, int port)
        {
            var remoteEndPoints = await DnsHelper.ResolveAsync(hostNameOrAddress, port);
            // Endpoints are tried in resolved order; an empty result leaves the instance
            // unconnected without raising an error.
            for (int i = 0; i < remoteEndPoints.Length; i++)
            {
                // A fresh socket is created for each attempt unless one is already held from an
                // earlier connect.
                var socket = _underlyingSocket ?? CreateBerkleySocket();
                var endpoint = remoteEndPoints[i];
                // Timeouts stored while no socket existed are applied here, before connecting.
                SetTimeouts(socket);
                try
                {
                    await socket.ConnectAsyncExt(endpoint, _argsPool);
                }
                catch (CustomSocketException ex)
                {
                    // A failed socket is disposed and the next endpoint tried; only a failure on
                    // the last endpoint surfaces, with that endpoint added to the message. With
                    // two endpoints, a failure on the first just moves on to the second.
                    socket.Dispose();
                    if (i == remoteEndPoints.Length - 1)
                    {
                        throw new CustomSocketException(
                            string.Format(ConnectrErrorFormat, ex.Message, endpoint),
                            ex.InnerException, ex.Error);
                    }
                    continue;
                }
                // Stream and socket are recorded only on success, so a failed ConnectAsync leaves
                // Stream as it was.
                _stream = new SocketReadWriteStream(socket);
                _underlyingSocket = socket;
                break;
            }
        }

        public async Task DisconnectAsync()
        {
            // Throws NotConnected rather than doing nothing when no socket is held.
            if (_underlyingSocket == null)
                throw new CustomSocketException("Not connected, nothing to disconnect", CustomSocketError.NotConnected);

            await _underlyingSocket.DisconnectAsyncExt(Reuse, _argsPool);
            // Once the disconnect completes, the socket is shut down and closed and the reference
            // cleared.
            CloseSocket(_underlyingSocket);
            _underlyingSocket = null;
        }

        public TimeSpan? ReceiveTimeout
        {
            get { return _receiveTimeout; }
            set
            {
                _receiveTimeout = value;
                // Applies at once when a socket exists; otherwise the value waits for the next
                // connect. Setting null leaves the socket's current timeout unchanged, because
                // SetTimeouts only writes values that are present.
                SetTimeouts(_underlyingSocket);
            }
        }

        public TimeSpan? SendTimeout
        {
            get { return _sendTimeout; }
            set
            {
                _sendTimeout = value;
                SetTimeouts(_underlyingSocket);
            }
        }

        private TimeSpan? _receiveTimeout, _sendTimeout;
        private Socket _underlyingSocket;
        private Stream _stream;

        public Stream Stream
        {
            get { return _stream; }
        }

        public void Close()
        {
            Dispose(true);
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the args pool, the stream and the socket; the socket reference is cleared so a
        /// repeat call skips closing it.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                _argsPool.Dispose();
                if (_stream != null) _stream.Dispose();
                if (_underlyingSocket != null)
                {
                    CloseSocket(_underlyingSocket);
                    _underlyingSocket = null;
                }
            }
        }

        private void SetTimeouts(Socket socket)
        {
            if (socket == null) return;
            try
            {
                if (_receiveTimeout.HasValue)
                {
                    // TotalMilliseconds is truncated to an int, so 1.5 seconds becomes 1500.
                    socket.ReceiveTimeout = (int)_receiveTimeout.Value.TotalMilliseconds;
                }
                if (_sendTimeout.HasValue)
                {
                    socket.SendTimeout = (int)_sendTimeout.Value.TotalMilliseconds;
                }
            }
            catch (SocketException ex)
            {
                // Platform socket errors are rethrown as CustomSocketException with a mapped error
                // code.
                throw new CustomSocketException(ex.Message, ex, ex.SocketErrorCode.ToCustomSocketError());
            }
        }

        private void CloseSocket(Socket socket)
        {
            // Shutdown is attempted only on a connected socket, and its errors are logged rather
            // than thrown so Close still runs.
            if (socket.Connected)
            {
                try
                {
                    socket.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException ex)
                {
                    Log.Warn("Socket exception occurred during Socket.Shutdown. " + ex.SocketErrorCode, ex);
                }
                catch (ObjectDisposedException ex)
                {
                    Log.Warn("Object Disposed exception ocurred durring Socket.Shutdown.", ex);
                }
            }
            socket.Close();
        }

        private Socket CreateBerkleySocket()
        {
            try
            {
                // NoDelay disables Nagle batching so small writes go out at once; DualMode lets
                // the socket reach both IPv4 and IPv6 endpoints.
                return new Socket(SocketType.Stream, ProtocolType.Tcp)
                {
                    NoDelay = true, 
                    DualMode = true,
                };
            }
            catch (SocketException ex)
            {
                throw new CustomSocketException(ex);
            }
        }
    }
}
