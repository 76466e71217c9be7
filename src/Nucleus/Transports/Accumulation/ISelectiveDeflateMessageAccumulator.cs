/*
 * Accumulator that lends out its receive buffer and takes a compressed flag on each chunk and
 * read.
 */
using System;

namespace Nucleus.Transports.Accumulation
{
    internal interface ISelectiveDeflateMessageAccumulator
    {
        ArraySegment<byte> RentBuffer();
        void Accumulate(ArraySegment<byte> buffer, int receivedCount, bool isCompressed);
        byte[] GetNextMessage(bool isCompressed);
    }
}
