/*
 * Gives int, long and double values one shared extension name for comma-separated text, so callers
 * need not pick a formatting call by numeric type.
 */
using Monosyne.Ext;

namespace TelmeRia
{
    /// <summary>
    /// Every overload delegates to the Monosyne.Ext ToCommaSeparatedString extension.
    /// </summary>
    public static class StringFormater
    {
        public static string StringSeparatedByCommaFromNumber(this int v)
        {
            return v.ToCommaSeparatedString();
        }

        public static string StringSeparatedByCommaFromNumber(this long v)
        {
            return v.ToCommaSeparatedString();
        }

        /// <summary>
        /// A double is passed on unrounded, so any handling of its fractional part is left to the
        /// Monosyne.Ext extension.
        /// </summary>
        public static string StringSeparatedByCommaFromNumber(this double v)
        {
            return v.ToCommaSeparatedString();
        }
    }
}
