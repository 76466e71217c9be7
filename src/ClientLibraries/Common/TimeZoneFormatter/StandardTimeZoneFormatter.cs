/*
 * Builds both strings from DateTime.Now with invariant culture, so the output does not change with
 * the user's regional settings.
 */
using System;
using System.Globalization;

namespace ClientLibraries.Common.TimeZoneFormatter
{
    public class StandardTimeZoneFormatter : ITimeZoneFormatter
    {
        public string GetTimeZone()
        {
            // "zzz" renders the local UTC offset, for example "+02:00", giving "UTC+02:00".
            return "UTC" + DateTime.Now.ToString("zzz", CultureInfo.InvariantCulture);
        }

        public string GetLocalTimeWithOffset()
        {
            // Captured once so that the time and its offset describe the same instant, in the form
            // "yyyy-MM-ddTHH:mm:ss+hh:mm".
            var now = DateTime.Now;

            return now.ToString("s", CultureInfo.InvariantCulture) + now.ToString("zzz", CultureInfo.InvariantCulture);
        }
    }
}
