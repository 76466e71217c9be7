// Stand-in for the engine's Monosyne.Ext.TypeExtensions: amounts written for the player with comma thousands
// separators ("1,234,567"), whatever the device's culture.
using System.Globalization;

namespace Monosyne.Ext
{
    public static class TypeExtensions
    {
        public static string ToCommaSeparatedString(this long value) => value.ToString("#,0", CultureInfo.InvariantCulture);

        public static string ToCommaSeparatedString(this int value) => value.ToString("#,0", CultureInfo.InvariantCulture);

        public static string ToCommaSeparatedString(this double value) => value.ToString("#,0", CultureInfo.InvariantCulture);

        public static string ToCommaSeparatedString(this float value) => value.ToString("#,0", CultureInfo.InvariantCulture);

        /// <summary>As ToCommaSeparatedString, with up to two decimals where the value has them ("2.5").</summary>
        public static string ToCommaSeparatedStringWithFractional(this double value) => value.ToString("#,0.##", CultureInfo.InvariantCulture);

        public static string ToCommaSeparatedStringWithFractional(this float value) => value.ToString("#,0.##", CultureInfo.InvariantCulture);
    }
}
