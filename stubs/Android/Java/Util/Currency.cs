// Stands in for Java.Util.Currency: the currency of a country, with its code and its symbol there.
using System.Globalization;

namespace Java.Util
{
    public class Currency : Java.Lang.Object
    {
        private readonly RegionInfo _region;

        private Currency(RegionInfo region)
        {
            _region = region;
        }

        public string CurrencyCode => _region.ISOCurrencySymbol;

        /// <summary>The currency of the locale's country; a locale without a country has none.</summary>
        public static Currency GetInstance(Locale locale)
        {
            try
            {
                return new Currency(new RegionInfo(locale.Culture.Name));
            }
            catch (System.ArgumentException)
            {
                throw new Java.Lang.IllegalArgumentException("No country in locale " + locale);
            }
        }

        public string GetSymbol(Locale locale) =>
            locale.Culture.NumberFormat.CurrencySymbol is string symbol && new RegionInfo(locale.Culture.Name).ISOCurrencySymbol == CurrencyCode
                ? symbol : _region.CurrencySymbol;
    }
}
