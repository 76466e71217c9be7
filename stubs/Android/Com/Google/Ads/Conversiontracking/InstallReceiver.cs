// Stands in for the Google AdWords conversion tracking SDK's InstallReceiver: takes the Play Store's install
// referrer broadcast and keeps the referrer.
using Android.Content;

namespace Com.Google.Ads.Conversiontracking
{
    public class InstallReceiver : BroadcastReceiver
    {
        public static string Referrer { get; private set; }

        public override void OnReceive(Context context, Intent intent)
        {
            Referrer = intent.GetStringExtra("referrer");
        }
    }
}
