/*
 * Gathers the bytes of one compressed message over several Accumulate calls. GetNextMessage then
 * appends FrameTail, rewinds the buffer and reads it to the end through _decompressionStream into
 * a new array. With context takeover, the stream and the buffer are kept and reused for the next
 * message. Without it, both are disposed and the next Accumulate creates a fresh buffer, so every
 * message starts from empty state.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Nucleus.Transports.Accumulation
{
    internal class DeflateMessageAccumulator : IMessageAccumulator
    {
        private MemoryStream _compressedDataStream;
        private Stream _decompressionStream;
        private readonly bool _deflateContextTakeover;
        internal static readonly byte[] FrameTail = { 0x00, 0x00, 0xFF, 0xFF };

        public DeflateMessageAccumulator(bool deflateContextTakeover = true)
        {
            _deflateContextTakeover = deflateContextTakeover;
        }

        public void Dispose()
        {
            _compressedDataStream?.Dispose();
            _decompressionStream?.Dispose();
        }
        
        public void Accumulate(ArraySegment<byte> buffer, int receivedCount)
        {
            if (_compressedDataStream == null)
            {
                _compressedDataStream = new MemoryStream();
            }
            _compressedDataStream.Write(buffer.Array, buffer.Offset, receivedCount);
        }

        public byte[] GetNextMessage()
        {
            // Accumulate must have run at least once since construction, or since the last reset
            // without takeover, because the buffer is created there.
            _compressedDataStream.Write(FrameTail, 0, FrameTail.Length);
            _compressedDataStream.Position = 0;

            if (_decompressionStream == null)
            {
                // Created once per context, so when takeover is on, the same stream reads every
                // later message.
                _decompressionStream = new DeflateManagedStream(_compressedDataStream, leaveOpen: true);
            }
            
            byte[] decompressedData;
            using (var decompressedDataStream = new MemoryStream())
            {
                _decompressionStream.CopyTo(decompressedDataStream);
                decompressedData = decompressedDataStream.ToArray();
            }

            if (_deflateContextTakeover)
            {
                // SetLength(0) also moves Position back to 0, so the next message is written from
                // the start of the same buffer.
                _compressedDataStream.SetLength(0);
            }
            else
            {
                _decompressionStream.Dispose();
                _decompressionStream = null;

                _compressedDataStream.Dispose();
                _compressedDataStream = null;
            }

            return decompressedData;
        }
    }
}
