// Stands in for the Perion Lightbox SDK's entry point: it keeps the app key it is started with.
using Android.Content;
using Android.Util;

namespace Com.Perion.Lightbox
{
    public class LightboxOpenSDK : Java.Lang.Object
    {
        public static LightboxOpenSDK Instance { get; } = new LightboxOpenSDK();

        public string AppKey { get; private set; }

        public void Initialize(Context context, string appKey)
        {
            AppKey = appKey;
            Log.Info("Perion", $"initialized with app key {appKey}");
        }
    }
}
