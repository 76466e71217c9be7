using System;

namespace WebSockets
{
    public class SimpleWebSocketRandom : IWebSocketRandom
    {
        private readonly Random _random = new Random();

        /**
         * Uses Random because secure random is not available in some environment, see
         * http://docs.unity3d.com/ScriptReference/Cryptography.RNGCryptoServiceProvider.html
         */
        public byte[] NextRandomKeyBytes(int length)
        {
            // A negative length throws when the array is created; zero returns an empty array.
            var d = new byte[length];
            _random.NextBytes(d);
            return d;
        }
    }
}
