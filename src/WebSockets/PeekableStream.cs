using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using WebSockets.Sockets;

namespace WebSockets
{
    /// <summary>
    /// Reads ahead from a stream into a buffer that can be looked at before it is consumed;
    /// reads take the buffered bytes first.
    /// </summary>
    internal sealed class PeekableStream
    {
        private readonly Stream _stream;
        private byte[] _buffer = new byte[0];
        private int _count;

        public PeekableStream(Stream stream)
        {
            _stream = stream;
        }

        public ArraySegment<byte> PeekedBytes => new ArraySegment<byte>(_buffer, 0, _count);

        /// <summary>
        /// Reads once from the stream, at most count bytes, and adds them to the peeked bytes.
        /// </summary>
        public async Task PeekAsync(int count, CancellationToken cancellationToken)
        {
            if (_buffer.Length < _count + count)
                Array.Resize(ref _buffer, _count + count);

            var read = await _stream.ReadAsync(_buffer, _count, count, cancellationToken).ConfigureAwait(false);
            if (read == 0)
                throw new CustomSocketException("Connection was closed before the response was complete", CustomSocketError.ConnectionAborted);
            _count += read;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            var fromBuffer = Math.Min(count, _count);
            Array.Copy(_buffer, 0, buffer, offset, fromBuffer);
            Array.Copy(_buffer, fromBuffer, _buffer, 0, _count - fromBuffer);
            _count -= fromBuffer;
            return fromBuffer;
        }

        /// <summary>
        /// Fills the whole range, from the buffer and then from the stream.
        /// </summary>
        public async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            var read = Read(buffer, offset, count);
            while (read < count)
            {
                var n = await _stream.ReadAsync(buffer, offset + read, count - read, cancellationToken).ConfigureAwait(false);
                if (n == 0)
                    break;
                read += n;
            }

            return read;
        }
    }
}
