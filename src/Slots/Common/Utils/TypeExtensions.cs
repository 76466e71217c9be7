using System;
using System.Globalization;
using System.Linq;

namespace Slots.Common.Utils
{
    public static class TypeExtensions
    {
        private static readonly string[] Suffixes = {"", "K", "M", "B", "T"};

        /// <summary>
        /// How a shortened amount is rounded to its decimals.
        /// </summary>
        public enum RoundingMode
        {
            /// <summary>Half away from zero, as Round.</summary>
            Default,
            Round,
            BankersRounding,
            HalfDown,
            Down,
            Floor
        }

        /// <summary>An array of the one item.</summary>
        public static T[] GetArray<T>(this T item) => new[] { item };

        /// <summary>An array of the one item.</summary>
        public static T[] ConvertToArray<T>(this T item) => new[] { item };

        /// <summary>A copy of the items as an array.</summary>
        public static T[] ConvertToArray<T>(this T[] items) => items.ToArray();

        /// <summary>Whether two amounts are the same but for floating-point error.</summary>
        public static bool IsDoubleEquals(this double value, double other) => Math.Abs(value - other) < 1e-6;

        /// <summary>
        /// A value of up to precision digits is written in full ("9,999"); a longer one is divided by
        /// thousands until at most precision digits are left before the point, rounded to decimals
        /// places, written with the format and given its K, M, B or T: 1,250,000 with precision 3 and
        /// one decimal is "1.3M".
        /// </summary>
        public static string ToShortenedString(this long value, int precision = 3, int decimals = 1, string format = "#.#",
            RoundingMode rounding = RoundingMode.Default)
        {
            if (Digits(value) <= precision) return value.ToString("#,0", CultureInfo.InvariantCulture);
            var scaled = (decimal) value;
            var suffix = 0;
            while (suffix < Suffixes.Length - 1 && Digits((long) decimal.Truncate(scaled)) > precision)
            {
                scaled /= 1000;
                suffix++;
            }
            return Round(scaled, decimals, rounding).ToString(format, CultureInfo.InvariantCulture) + Suffixes[suffix];
        }

        public static string ToShortenedString(this long value, int precision, string format) =>
            ToShortenedString(value, precision, 0, format);

        /// <summary>The shortened form of the amount rounded to a whole number.</summary>
        public static string ToShortenedString(this double value, int precision = 3, int decimals = 1,
            string format = "#.#", RoundingMode rounding = RoundingMode.Default) =>
            ToShortenedString((long) Math.Round(value), precision, decimals, format, rounding);

        public static string ToShortenedString(this double value, int precision, string format) =>
            ToShortenedString((long) Math.Round(value), precision, 0, format);

        public static string ToShortenedString(this int value, int precision = 3, int decimals = 1,
            string format = "#.#", RoundingMode rounding = RoundingMode.Default) =>
            ToShortenedString((long) value, precision, decimals, format, rounding);

        /// <summary>
        /// The shortened form with up to two decimals that never shows more than the value: 1,259,000 is
        /// "1.25M"; up to three digits are written in full.
        /// </summary>
        public static string ToShortenedStringEx(this long value) =>
            ToShortenedString(value, 3, 2, "0.##", RoundingMode.Floor);

        public static string ToShortenedStringEx(this double value) => ToShortenedStringEx((long) Math.Round(value));

        /// <summary>
        /// Thousands and more as K, M, B or T with the format ("0.#": 1,250 is "1.3K"); below a thousand the
        /// value as it is.
        /// </summary>
        public static string ToShortNotation(this long value, string format = "0.##")
        {
            var scaled = (decimal) value;
            var suffix = 0;
            while (suffix < Suffixes.Length - 1 && Math.Abs(scaled) >= 1000)
            {
                scaled /= 1000;
                suffix++;
            }
            return scaled.ToString(format, CultureInfo.InvariantCulture) + Suffixes[suffix];
        }

        public static string ToShortNotation(this double value, string format = "0.##") =>
            ToShortNotation((long) Math.Round(value), format);

        /// <summary>
        /// Short notation whose number keeps its thousands commas (1,250T past the last suffix).
        /// </summary>
        public static string ToShortNotationWithComma(this long value) => ToShortNotation(value, "#,0.##");

        private static int Digits(long value) => Math.Abs(value).ToString(CultureInfo.InvariantCulture).Length;

        private static decimal Round(decimal value, int decimals, RoundingMode rounding)
        {
            switch (rounding)
            {
                case RoundingMode.BankersRounding:
                    return Math.Round(value, decimals, MidpointRounding.ToEven);
                case RoundingMode.HalfDown:
                    return Math.Round(value, decimals,
                        IsMidpoint(value, decimals) ? MidpointRounding.ToZero : MidpointRounding.AwayFromZero);
                case RoundingMode.Down:
                    return Math.Round(value, decimals, MidpointRounding.ToZero);
                case RoundingMode.Floor:
                    return Math.Round(value, decimals, MidpointRounding.ToNegativeInfinity);
                default:
                    return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
            }
        }

        private static bool IsMidpoint(decimal value, int decimals)
        {
            var shifted = value * (decimal) Math.Pow(10, decimals);
            return Math.Abs(shifted - decimal.Truncate(shifted)) == 0.5m;
        }
    }
}
