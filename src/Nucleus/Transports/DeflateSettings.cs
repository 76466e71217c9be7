/*
 * Holds the compression state for one direction of a connection: whether deflate is on, whether
 * the context is kept between messages, and an optional per-payload policy.
 */
using System;

namespace Nucleus.Transports
{
    internal struct DeflateSettings
    {
        public readonly bool Enabled;
        public readonly bool ContextTakeover;
        public readonly Func<byte[], bool> CompressionSettingsPolicy;

        public DeflateSettings(bool enabled, bool contextTakeover, Func<byte[], bool> compressionSettingsPolicy = null)
        {
            Enabled = enabled;
            ContextTakeover = contextTakeover;
            CompressionSettingsPolicy = compressionSettingsPolicy;
        }

        public override string ToString()
        {
            return $"(enabled={Enabled}, contextTakeover={ContextTakeover.ToString()})";
        }
    }
}
