/*
 * Takes bytes, gives encoded bytes through out, and returns a flag.
 */
namespace Nucleus.Transports.Compression
{
    public interface IMessageEncoder
    {
        bool Encode(byte[] bytes, out byte[] result);
    }
}
