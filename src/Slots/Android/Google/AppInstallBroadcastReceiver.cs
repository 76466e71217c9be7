/*
 * Receives the Play Store install-referrer broadcast, which is exported so the store app can
 * deliver it. Each intent goes to a fresh AdWords receiver instance.
 */
using Android.Content;
using Android.App;
using Slots.Android.Google.GoogleAdWords;
using Com.Google.Ads.Conversiontracking;

namespace Slots.Android.Google
{
    [BroadcastReceiver(Exported=true, Enabled=true)]
    [IntentFilter(new[] {"com.android.vending.INSTALL_REFERRER"  })]
    public class AppInstallBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            new GoogleAdWordsReceiver().OnReceive(context, intent);
        }
    }
}
