/*
 * Holds whether compression is on and a predicate that decides, per byte array, whether to
 * compress it; when disabled the predicate always returns false, even if a policy was passed in.
 */
using System;

namespace Nucleus
{
    public class CompressionSettings
    {
        public readonly bool Enabled;
        public readonly Func<byte[], bool> Policy;
        
        private const int DefaultCompressionMinSizeBoundary = 1024 + 512;

        public CompressionSettings(bool enabled = false, Func<byte[], bool> policy = null)
        {
            Enabled = enabled;
            Policy = enabled ? ProvideCompressionPolicy(policy) : DoNotCompressPolicy;
        }

        private static Func<byte[], bool> ProvideCompressionPolicy(
            Func<byte[], bool> compressionPolicy)
        {
            return compressionPolicy ?? SimpleSizeBoundedCompressionPolicy;
        }

        /// <summary>
        /// Default policy when enabled without one: 1536 bytes is not compressed, 1537 bytes is.
        /// </summary>
        private static bool SimpleSizeBoundedCompressionPolicy(byte[] bytes) =>
            (bytes.Length) > DefaultCompressionMinSizeBoundary;

        private static bool DoNotCompressPolicy(byte[] arg) =>  false;
    }
}
