using System;

namespace MinigameEngine.Infrastructure.Configuration
{
    /// <summary>
    /// Reads the configuration's attribute texts: an absent attribute gives the type's default, an
    /// enum name is read in any case.
    /// </summary>
    internal static class ConfigurationValue
    {
        public static T ToEnum<T>(string value) where T : struct
        {
            return string.IsNullOrEmpty(value) ? default(T) : (T) Enum.Parse(typeof(T), value, true);
        }
    }
}
