using System;

namespace Slots.Common.Config
{
    /// <summary>
    /// The game's settings, read by "section:name" keys.
    /// </summary>
    public interface IDynamicConfig
    {
        /// <summary>
        /// The value of the key; a missing key throws KeyNotFoundException.
        /// </summary>
        T GetValue<T>(string key);

        /// <summary>
        /// The value of the key, or defaultValue when it is missing or of another type.
        /// </summary>
        T GetValueSafe<T>(string key, T defaultValue = default(T));

        /// <summary>
        /// The key's text read as a time span in the format; null when it is missing or unreadable.
        /// </summary>
        TimeSpan? TryGetTimeSpan(string key, string format);
    }
}
