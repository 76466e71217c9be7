// Stand-in for the engine's Monosyne.Ext.TypeExtensions: amounts written for the player with comma thousands
// separators ("1,234,567"), whatever the device's culture; times ("01:02:03"), ordinals ("2nd"), byte sizes
// ("1.5 MB"), names cut to a length and a rectangle's centre.
using System;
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

        public static string ToCommaSeparatedString<T>(this T value) where T : IFormattable => value.ToString("#,0", CultureInfo.InvariantCulture);

        /// <summary>Hours, minutes and seconds of the span ("05:04:03"); the days are left out.</summary>
        public static string ToTimeString(this TimeSpan value) => $"{value.Hours:00}:{value.Minutes:00}:{value.Seconds:00}";

        /// <summary>A span given in milliseconds, as ToTimeString.</summary>
        public static string ToTimeString(this double milliseconds) => TimeSpan.FromMilliseconds(milliseconds).ToTimeString();

        /// <summary>As ToTimeString, with all the span's hours, days included ("27:04:03").</summary>
        public static string ToTimeWithTotalHoursString(this TimeSpan value) =>
            $"{(int) value.TotalHours:00}:{value.Minutes:00}:{value.Seconds:00}";

        /// <summary>The number with its English ordinal suffix: 1st, 2nd, 3rd, 4th, 11th, 12th, 13th, 21st.</summary>
        public static string ToOrdinal(this int value)
        {
            var lastTwo = System.Math.Abs(value) % 100;
            var suffix = lastTwo >= 11 && lastTwo <= 13 ? "th"
                : (lastTwo % 10) == 1 ? "st"
                : (lastTwo % 10) == 2 ? "nd"
                : (lastTwo % 10) == 3 ? "rd"
                : "th";
            return value.ToString(CultureInfo.InvariantCulture) + suffix;
        }

        private static readonly string[] ByteUnits = {"B", "KB", "MB", "GB", "TB"};

        /// <summary>A size in bytes in the largest unit of 1024 it reaches, with up to one decimal ("1.5 MB").</summary>
        public static string ToShortenedBytesString(this long bytes)
        {
            double value = bytes;
            var unit = 0;
            while (System.Math.Abs(value) >= 1024 && unit < ByteUnits.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return value.ToString("0.#", CultureInfo.InvariantCulture) + " " + ByteUnits[unit];
        }

        /// <summary>The name as it is when it fits in maxLength characters, else its first maxLength characters
        /// and "...".</summary>
        public static string GetShortName(this string name, int maxLength) =>
            name.Length <= maxLength ? name : name.Substring(0, maxLength) + "...";

        /// <summary>The centre of the rectangle, as its own GetMidpoint.</summary>
        public static Vector2D GetMidpoint(this Rectangle rectangle) => rectangle.GetMidpoint();
    }
}
