/*
 * Deflates a whole payload into a new array unless the optional policy rejects it; a false return
 * tells the caller to send the original bytes.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Nucleus.Transports.Compression
{
    public class DeflateMessageEncoder : IMessageEncoder
    {
        private readonly Func<byte[], bool> _compressionPolicy;

        public DeflateMessageEncoder(Func<byte[], bool> compressionPolicy = null)
        {
            _compressionPolicy = compressionPolicy;
        }

        public bool Encode(byte[] bytes, out byte[] result)
        {
            // A null policy means every payload is compressed.
            if (_compressionPolicy != null && _compressionPolicy(bytes) == false)
            {
                result = null;
                return false;
            }

            using (var compressedDataStream = new MemoryStream())
            {
                using (var deflateStream = new DeflateStream(compressedDataStream, CompressionLevel.Optimal, leaveOpen: true))
                {
                    deflateStream.Write(bytes, 0, bytes.Length);
                }

                // Read only after the deflate stream is disposed, which flushes its remaining
                // output; leaveOpen keeps the memory stream usable here.
                result = compressedDataStream.ToArray();
            }

            return true;
        }
    }
}
