// Part of the Mono TLS provider stand-in: Mono's TLS stream never reads zero bytes from the stream under it, while .NET's SslStream
// does, and the sockets of the program take a zero-byte read for a closed connection; this passes every call on but answers such reads itself.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Mono.Security.Interface
{
    internal sealed class NoZeroByteReadStream : Stream
    {
        private readonly Stream _inner;
        private readonly bool _leaveInnerStreamOpen;

        public NoZeroByteReadStream(Stream inner, bool leaveInnerStreamOpen)
        {
            _inner = inner;
            _leaveInnerStreamOpen = leaveInnerStreamOpen;
        }

        public override bool CanRead => _inner.CanRead;
        public override bool CanSeek => false;
        public override bool CanWrite => _inner.CanWrite;
        public override long Length => _inner.Length;

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count) => count == 0 ? 0 : _inner.Read(buffer, offset, count);

        public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) =>
            count == 0 ? Task.FromResult(0) : _inner.ReadAsync(buffer, offset, count, cancellationToken);

        public override void Write(byte[] buffer, int offset, int count) => _inner.Write(buffer, offset, count);

        public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) => _inner.WriteAsync(buffer, offset, count, cancellationToken);

        public override void Flush() => _inner.Flush();

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => _inner.SetLength(value);

        protected override void Dispose(bool disposing)
        {
            if (disposing && !_leaveInnerStreamOpen)
                _inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
