/*
 * Sends each received chunk to a compressed or an uncompressed accumulator, chosen by the caller's
 * flag, and hands out read buffers from the shared array pool. A caller rents a buffer, fills it
 * and passes it to Accumulate, which always returns it to the pool. Once a message is complete,
 * the caller calls GetNextMessage with the same flag.
 */
using System;
using System.Buffers;

namespace Nucleus.Transports.Accumulation
{
    public class SelectiveDeflateMessageAccumulator : ISelectiveDeflateMessageAccumulator
    {
        private readonly ArrayPool<byte> _pool = ArrayPool<byte>.Shared;
        private readonly int _bufferSize;
        private readonly IMessageAccumulator _deflateMessageAccumulator;
        private readonly IMessageAccumulator _uncompressedMessageAccumulator;

        public SelectiveDeflateMessageAccumulator(int bufferSize = 4096, bool deflateContextTakeover = true)
        {
            _bufferSize = bufferSize;
            _deflateMessageAccumulator = new DeflateMessageAccumulator(deflateContextTakeover);
            _uncompressedMessageAccumulator = new UncompressedMessageAccumulator();
        }

        public void Dispose()
        {
            _deflateMessageAccumulator.Dispose();
            _uncompressedMessageAccumulator.Dispose();
        }

        public ArraySegment<byte> RentBuffer()
        {
            // Rent may return an array longer than bufferSize, and the segment covers the whole
            // array.
            return new ArraySegment<byte>(_pool.Rent(_bufferSize));
        }

        public void Accumulate(ArraySegment<byte> buffer, int receivedCount, bool compressed)
        {
            try
            {
                if (compressed)
                {
                    _deflateMessageAccumulator.Accumulate(buffer, receivedCount);
                }
                else
                {
                    _uncompressedMessageAccumulator.Accumulate(buffer, receivedCount);
                }
            }
            finally
            {
                // The buffer goes back to the pool even if accumulation throws, so the segment
                // must not be used after this call.
                _pool.Return(buffer.Array, clearArray: false);
            }
        }

        public byte[] GetNextMessage(bool compressed)
        {
            if (!compressed)
            {
                return _uncompressedMessageAccumulator.GetNextMessage();
            }

            return _deflateMessageAccumulator.GetNextMessage();
        }
    }
}
