/*
 * Reads one frame in wire order: the two header bytes, any extended length, the masking key, then
 * the payload. ReadBytesAsync loops until each piece is complete. The opcode and length checks run
 * before the payload is read, so a bad or oversized frame fails before its bytes are buffered.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using WebSockets.Sockets;

namespace WebSockets.Core
{
    /// <summary>
    /// Reads one RFC 6455 frame at a time from a stream. Masked payloads are unmasked, and a close
    /// frame's status code is moved from the payload into Frame.CloseStatus.
    /// </summary>
    internal sealed class FrameReader
    {
        private const int MaxControlFramePayloadLength = 125;

        public async Task<Frame> ReadFrameAsync(Stream stream, CancellationToken cancellationToken)
        {
            // The first byte holds FIN, the three RSV bits and the opcode. The second holds the
            // mask bit and the 7-bit length, which is 126 or 127 when an extended length follows.
            var header = await ReadBytesAsync(stream, 2, cancellationToken).ConfigureAwait(false);

            var frame = new Frame
            {
                Fin = (header[0] & 0x80) != 0,
                Rsv1 = (header[0] & 0x40) != 0,
                Rsv2 = (header[0] & 0x20) != 0,
                Rsv3 = (header[0] & 0x10) != 0,
                OpCode = (FrameOpCode) (header[0] & 0x0F),
                Masked = (header[1] & 0x80) != 0,
                PayloadLength = (byte) (header[1] & 0x7F)
            };

            // An opcode that ToOpCodeName reports as Unknown is rejected before any more bytes are
            // read.
            if (frame.OpCode.ToOpCodeName() == "Unknown")
                throw new WebSocketProtocolException("Reserved opcode received: " + (int) frame.OpCode);

            long length = frame.PayloadLength;
            if (frame.HasExtendedPayloadLength16)
            {
                var bytes = await ReadBytesAsync(stream, 2, cancellationToken).ConfigureAwait(false);
                // Big-endian, so bytes 0x01 0x2C give 300.
                frame.PayloadLengthExtendedShort = (ushort) ((bytes[0] << 8) | bytes[1]);
                length = frame.PayloadLengthExtendedShort;
            }
            else if (frame.HasExtendedPayloadLength64)
            {
                var bytes = await ReadBytesAsync(stream, 8, cancellationToken).ConfigureAwait(false);
                // length still holds the 127 marker, but eight 8-bit shifts push it out entirely,
                // leaving only the eight big-endian bytes.
                for (var i = 0; i < 8; i++)
                    length = (length << 8) | bytes[i];
                frame.PayloadLengthExtendedLong = length;
            }

            // This is checked on the declared length, before reading, so an oversized control
            // frame is never buffered.
            if (frame.IsControlFrame && (length > MaxControlFramePayloadLength || !frame.Fin))
                throw new WebSocketProtocolException("Control frames must not be fragmented and must carry at most 125 bytes");
            // The payload goes into one byte array, which is indexed by int.
            if (length > int.MaxValue)
                throw new WebSocketMessageTooLongException("Frame payload too long: " + length);

            if (frame.Masked)
            {
                var key = await ReadBytesAsync(stream, 4, cancellationToken).ConfigureAwait(false);
                // The key stays in platform byte order; FrameWriter writes it back with
                // BitConverter.GetBytes, so the bytes round-trip unchanged.
                frame.MaskingKey = BitConverter.ToInt32(key, 0);
            }

            frame.Payload = new ArraySegment<byte>(await ReadBytesAsync(stream, (int) length, cancellationToken).ConfigureAwait(false));
            // Unmasking must come first, because the status bytes are masked along with the
            // reason.
            frame.UnmaskIfMasked();

            if (frame.OpCode == FrameOpCode.Close && frame.Payload.Count >= 2)
            {
                var payload = frame.Payload;
                // The status is the first two payload bytes, big-endian: 0x03 0xE8 gives 1000. A
                // close frame with fewer than two bytes keeps no status.
                frame.CloseStatus = (WebSocketCloseStatus) ((payload.Array[0] << 8) | payload.Array[1]);
                frame.Payload = new ArraySegment<byte>(payload.Array, 2, payload.Count - 2);
            }

            return frame;
        }

        private static async Task<byte[]> ReadBytesAsync(Stream stream, int count, CancellationToken cancellationToken)
        {
            var buffer = new byte[count];
            var read = 0;
            while (read < count)
            {
                var n = await stream.ReadAsync(buffer, read, count - read, cancellationToken).ConfigureAwait(false);
                // A zero read means the stream ended, so a short frame fails instead of coming
                // back partly filled.
                if (n == 0)
                    throw new CustomSocketException("Connection was closed by the remote end", CustomSocketError.ConnectionAborted);
                read += n;
            }

            return buffer;
        }
    }
}
