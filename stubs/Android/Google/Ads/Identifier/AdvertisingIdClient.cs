// Stands in for Google.Ads.Identifier.AdvertisingIdClient on a device without Google Play services: there is no
// advertising id to be had.
using Android.Content;

namespace Google.Ads.Identifier
{
    public static class AdvertisingIdClient
    {
        public static Info GetAdvertisingIdInfo(Context context)
        {
            throw new Java.IO.IOException("Google Play services not available");
        }

        public class Info : Java.Lang.Object
        {
            public string Id { get; internal set; }

            public bool IsLimitAdTrackingEnabled { get; internal set; }
        }
    }
}
