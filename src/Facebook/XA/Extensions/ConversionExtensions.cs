using System;
using System.Collections.Generic;
using Android.OS;
using Com.Facebook.Share.Model;
using Facebook.Common;

namespace Facebook.XA.Extensions
{
    /// <summary>
    /// Conversions between the shared Facebook types and the Android SDK's.
    /// </summary>
    public static class ConversionExtensions
    {
        public static Bundle ToBundle(this IReadOnlyDictionary<string, string> parameters)
        {
            var bundle = new Bundle();
            foreach (var pair in parameters)
            {
                bundle.PutString(pair.Key, pair.Value);
            }
            return bundle;
        }

        /// <summary>
        /// A Java date counts milliseconds since 1970 UTC; the result is local time.
        /// </summary>
        public static DateTime ToDateTime(this Java.Util.Date date)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(date.Time).LocalDateTime;
        }

        /// <summary>
        /// Only called for AppUser and AppNonUser; None has no SDK filter.
        /// </summary>
        public static GameRequestContent.Filters ToGameReuestFilters(this AppRequestFilter filter)
        {
            return filter == AppRequestFilter.AppUser ? GameRequestContent.Filters.AppUsers : GameRequestContent.Filters.AppNonUsers;
        }
    }
}
