/*
 * Exposes a connected Socket as a non-seekable Stream that can both read and write. Task-based
 * reads and writes go through socket extension methods that use a pool of SocketAsyncEventArgs,
 * and synchronous ones go through ReceiveExt and SendExt. The Begin/End pairs call the socket's
 * APM methods directly and turn any reported SocketError into a CustomSocketException. Disposing
 * the stream disposes the args pool; the socket itself is not disposed here.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace WebSockets.Sockets
{
    internal class SocketReadWriteStream : Stream
    {
        private const int InitialArgsPoolCount = 2;

        private readonly Socket _underlyingSocket;

        /// <summary>
        /// The pool starts with two SocketAsyncEventArgs and is given a disposal action and a
        /// factory for them.
        /// </summary>
        private readonly Pool<SocketAsyncEventArgs> _argsPool = new Pool<SocketAsyncEventArgs>(InitialArgsPoolCount, args => args.Dispose(), () => new SocketAsyncEventArgs());

        public SocketReadWriteStream(Socket underlyingSocket)
        {
            _underlyingSocket = underlyingSocket;
        }

        public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback,
            object state)
        {
            // This BeginReceive overload reports failures through the out SocketError, so the
            // value is checked here and converted into a CustomSocketException.
            IAsyncResult asyncResult = _underlyingSocket.BeginReceive(buffer, offset, count, SocketFlags.None,
                out SocketError socketError, callback, state);
            if (socketError != SocketError.Success)
            {
                throw new CustomSocketException("Socket error occured", socketError.ToCustomSocketError());
            }

            return asyncResult;
        }

        public override int EndRead(IAsyncResult asyncResult)
        {
            // Errors that occur when the receive completes are checked the same way. A result of
            // zero bytes means the peer has shut down its side of the connection.
            int bytesReceived = _underlyingSocket.EndReceive(asyncResult, out SocketError socketError);
            if (socketError != SocketError.Success)
            {
                throw new CustomSocketException("Socket error occured", socketError.ToCustomSocketError());
            }

            return bytesReceived;
        }

        public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback,
            object state)
        {
            IAsyncResult asyncResult = _underlyingSocket.BeginSend(buffer, offset, count, SocketFlags.None,
                out SocketError socketError, callback, state);
            if (socketError != SocketError.Success)
            {
                throw new CustomSocketException("Socket error occured", socketError.ToCustomSocketError());
            }

            return asyncResult;
        }

        public override void EndWrite(IAsyncResult asyncResult)
        {
            _underlyingSocket.EndSend(asyncResult, out SocketError socketError);
            if (socketError != SocketError.Success)
            {
                throw new CustomSocketException("Socket error occured", socketError.ToCustomSocketError());
            }
        }

        /// <summary>
        /// Flush does nothing because this stream keeps no buffer; writes go straight to the
        /// socket.
        /// </summary>
        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            // The cancellation token and the shared args pool are both handed to the socket
            // extension method.
            return _underlyingSocket.SendAsyncExt(buffer, offset, count, cancellationToken, _argsPool);
        }

        public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            return await _underlyingSocket.ReceiveAsyncExt(buffer, offset, count, cancellationToken, _argsPool);
        }

        /// <summary>
        /// Synchronous calls pass SocketFlags.None and leave error handling to ReceiveExt and
        /// SendExt.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            return _underlyingSocket.ReceiveExt(buffer, offset, count, SocketFlags.None);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _underlyingSocket.SendExt(buffer, offset, count, SocketFlags.None);
        }

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override bool CanTimeout => true;

        /// <summary>
        /// Length and Position always throw because a socket stream has no length or position.
        /// </summary>
        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// The base dispose runs first. The args pool is disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                _argsPool.Dispose();
            }
        }
    }
}
