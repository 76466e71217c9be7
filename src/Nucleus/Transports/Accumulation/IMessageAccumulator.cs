/*
 * Takes received byte chunks through Accumulate and returns assembled messages from
 * GetNextMessage; disposable.
 */
using System;

namespace Nucleus.Transports.Accumulation
{
    internal interface IMessageAccumulator : IDisposable
    {
        void Accumulate(ArraySegment<byte> buffer, int receivedCount);
        byte[] GetNextMessage();
    }
}
