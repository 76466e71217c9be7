using System.IO;
using System.IO.Compression;

namespace Nucleus.Transports.Accumulation
{
    /// <summary>
    /// Inflates raw deflate data as it arrives. The end of the input stream ends a read but not
    /// the inflater, so data written after it continues the same deflate stream (context
    /// takeover between messages).
    /// </summary>
    internal sealed class DeflateManagedStream : DeflateStream
    {
        public DeflateManagedStream(Stream stream, bool leaveOpen) : base(stream, CompressionMode.Decompress, leaveOpen)
        {
        }
    }
}
