/*
 * Computes SHA-1 digests over just the Offset and Count window of an array segment. CreateSHA1Hash
 * fits the hash factory delegate that ClientWebSocket takes.
 */
using System;
using System.Security.Cryptography;

namespace WebSockets
{
    public class SHA1 : ISHA1Hash
    {
        public static ISHA1Hash CreateSHA1Hash()
        {
            return new SHA1();
        }

        public byte[] ComputeSHA1Hash(ArraySegment<byte> bytes)
        {
            return new SHA1Managed().ComputeHash(bytes.Array, bytes.Offset, bytes.Count);
        }
    }
}
