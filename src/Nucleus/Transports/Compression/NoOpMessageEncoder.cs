/*
 * An encoder that never compresses: it always returns false with a null result.
 */
namespace Nucleus.Transports.Compression
{
    public class NoOpMessageEncoder : IMessageEncoder
    {
        public bool Encode(byte[] bytes, out byte[] result)
        {
            result = null;
            return false;
        }
    }
}
