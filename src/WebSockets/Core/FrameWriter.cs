/*
 * Turns a frame into one contiguous buffer: the header bytes, the extended length, the masking key
 * and the payload. The length and mask fields are worked out on a clone first. A client masks with
 * a random key, and a close status is packed back into the payload so its length is checked whole.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace WebSockets.Core
{
    /// <summary>
    /// Writes one frame as a single buffer. A client masks every frame with a fresh random key,
    /// on a copy, so the caller's payload bytes are never changed.
    /// </summary>
    internal sealed class FrameWriter : IDisposable
    {
        private const int MaxControlFramePayloadLength = 125;

        private readonly RandomNumberGenerator _maskKeyGenerator = RandomNumberGenerator.Create();

        public bool IsClient { get; set; }

        public Task WriteFrameAsync(Stream stream, Frame frame, CancellationToken cancellationToken)
        {
            var outgoing = frame.Clone(false);
            // Only a payload that will be masked here is copied; one that is already masked, or
            // any payload from a server, is written as given.
            if (IsClient && outgoing.HasPayload && !outgoing.Masked)
            {
                var copy = new byte[outgoing.Payload.Count];
                Array.Copy(outgoing.Payload.Array, outgoing.Payload.Offset, copy, 0, copy.Length);
                outgoing.Payload = new ArraySegment<byte>(copy);
            }
            // The status is kept apart from the reason, as FrameReader leaves it; here it goes
            // back in as two leading bytes, so a 3-byte reason becomes a 5-byte payload.
            if (outgoing.CloseStatus.HasValue)
            {
                var reason = outgoing.Payload;
                var payload = new byte[2 + reason.Count];
                outgoing.CloseStatus.ToCloseStatusBytes().CopyTo(payload, 0);
                if (reason.Count > 0)
                    Array.Copy(reason.Array, reason.Offset, payload, 2, reason.Count);
                outgoing.Payload = new ArraySegment<byte>(payload);
            }

            var length = outgoing.GetRealPayloadLength();
            // Includes the two status bytes, so a 123-byte reason plus its status fills exactly
            // 125 bytes.
            if (outgoing.IsControlFrame && (length > MaxControlFramePayloadLength || !outgoing.Fin))
                throw new WebSocketProtocolException("Control frames must not be fragmented and must carry at most 125 bytes");

            // Each frame gets its own key from the cryptographic generator.
            if (IsClient && !outgoing.Masked)
            {
                var key = new byte[4];
                _maskKeyGenerator.GetBytes(key);
                outgoing.MaskingKey = BitConverter.ToInt32(key, 0);
                outgoing.MaskIfNotMasked();
            }

            int extendedLength;
            // Below 126 the length fits the 7-bit field; 126 marks a 16-bit length and 127 a
            // 64-bit one, so 300 is written as 126 followed by 0x01 0x2C.
            if (length < 126)
            {
                outgoing.PayloadLength = (byte) length;
                extendedLength = 0;
            }
            else if (length <= ushort.MaxValue)
            {
                outgoing.PayloadLength = 126;
                outgoing.PayloadLengthExtendedShort = (ushort) length;
                extendedLength = 2;
            }
            else
            {
                outgoing.PayloadLength = 127;
                outgoing.PayloadLengthExtendedLong = length;
                extendedLength = 8;
            }

            var buffer = new byte[2 + extendedLength + (outgoing.Masked ? 4 : 0) + length];
            buffer[0] = outgoing.FirstByte();
            buffer[1] = outgoing.SecondByte();
            var position = 2;
            // Most significant byte first: with 2 bytes and length 300, i=1 gives 0x01 and i=0
            // gives 0x2C.
            for (var i = extendedLength - 1; i >= 0; i--)
                buffer[position++] = (byte) (length >> (8 * i));
            if (outgoing.Masked)
            {
                // Same byte order FrameReader reads the key in.
                BitConverter.GetBytes(outgoing.MaskingKey).CopyTo(buffer, position);
                position += 4;
            }
            if (length > 0)
                Array.Copy(outgoing.Payload.Array, outgoing.Payload.Offset, buffer, position, length);

            return stream.WriteAsync(buffer, 0, buffer.Length, cancellationToken);
        }

        public void Dispose()
        {
            _maskKeyGenerator.Dispose();
        }
    }
}
