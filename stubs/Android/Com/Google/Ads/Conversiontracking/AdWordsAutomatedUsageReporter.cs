// Stands in for the Google AdWords conversion tracking SDK's automated usage reporter: which conversion ids
// have it turned off.
using System.Collections.Generic;
using Android.Content;
using Android.Util;

namespace Com.Google.Ads.Conversiontracking
{
    public static class AdWordsAutomatedUsageReporter
    {
        public static HashSet<string> Disabled { get; } = new HashSet<string>();

        public static void DisableAutomatedUsageReporting(Context context, string conversionId)
        {
            lock (Disabled)
                Disabled.Add(conversionId);
            Log.Info("AdWords", $"automated usage reporting off for conversion id {conversionId}");
        }
    }
}
