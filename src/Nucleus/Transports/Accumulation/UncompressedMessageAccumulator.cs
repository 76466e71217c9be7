/*
 * Buffers plain message bytes in a memory stream. GetNextMessage returns them as an array and
 * starts a new, empty stream for the next message.
 */
using System;
using System.IO;

namespace Nucleus.Transports.Accumulation
{
    internal class UncompressedMessageAccumulator : IMessageAccumulator
    {
        private MemoryStream _uncompressedStream;

        public UncompressedMessageAccumulator()
        {
            _uncompressedStream = new MemoryStream();
        }

        public void Dispose()
        {
            _uncompressedStream.Dispose();
        }
        
        public void Accumulate(ArraySegment<byte> buffer, int receivedCount)
        {
            _uncompressedStream.Write(buffer.Array, buffer.Offset, receivedCount);
        }

        public byte[] GetNextMessage()
        {
            // With nothing accumulated, this yields an empty array.
            var data = _uncompressedStream.ToArray();
            _uncompressedStream.Dispose();
            _uncompressedStream = new MemoryStream();

            return data;
        }
    }
}
