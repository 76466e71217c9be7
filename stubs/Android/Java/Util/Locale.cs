// Stands in for Java.Util.Locale: a language and country, as this machine's cultures give them.
using System.Globalization;
using System.Linq;

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        internal Locale(CultureInfo culture)
        {
            Culture = culture;
        }

        internal CultureInfo Culture { get; }

        public static Locale[] GetAvailableLocales() =>
            CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => new Locale(c)).ToArray();

        public override string ToString() => Culture.Name.Replace('-', '_');
    }
}
