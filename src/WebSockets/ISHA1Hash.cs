/*
 * Computes a SHA-1 digest over a byte segment and returns it as an array.
 */
using System;

namespace WebSockets
{
    public interface ISHA1Hash
    {
        byte[] ComputeSHA1Hash(ArraySegment<byte> bytes);
    }
}
