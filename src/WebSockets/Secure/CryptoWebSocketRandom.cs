/*
 * Supplies random key bytes from the platform's cryptographic generator: each call fills a new
 * array of the requested length, and Dispose releases the generator.
 */
using System.Security.Cryptography;

namespace WebSockets.Secure
{
    /// <summary>
    /// WebSocket Cryptographicaly secure random number generator.
    /// </summary>
    public class CryptoWebSocketRandom : IWebSocketRandom
    {
        readonly RNGCryptoServiceProvider _rngCryptoServiceProvider = new RNGCryptoServiceProvider();

        /// <summary>
        /// A length of zero yields an empty array.
        /// </summary>
        public byte[] NextRandomKeyBytes(int length)
        {
            var key = new byte[length];
            _rngCryptoServiceProvider.GetBytes(key);
            return key;
        }

        public void Dispose()
        {
            _rngCryptoServiceProvider.DisposeIfDisposable();
        }
    }
}
