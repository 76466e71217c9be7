// Stands in for the Google AdWords conversion tracking SDK's reporter, with no reach to Google's servers: the
// reports are held, unsent.
using System.Collections.Generic;
using Android.Content;
using Android.Util;

namespace Com.Google.Ads.Conversiontracking
{
    public static class AdWordsConversionReporter
    {
        public static List<string> Unsent { get; } = new List<string>();

        public static void ReportWithConversionId(Context context, string conversionId, string label, string value, bool isRepeatable)
        {
            lock (Unsent)
                Unsent.Add($"{conversionId}/{label}:{value}");
            Log.Info("AdWords", $"conversion {conversionId}/{label} of {value} held, unsent");
        }
    }
}
