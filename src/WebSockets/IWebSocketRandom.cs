/*
 * A source of random bytes, returned as an array of the requested length.
 */
namespace WebSockets
{
    public interface IWebSocketRandom
    {
        byte[] NextRandomKeyBytes(int length);
    }
}
