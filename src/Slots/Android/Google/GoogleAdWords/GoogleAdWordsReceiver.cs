/*
 * Hands install-referrer intents unchanged to the conversion-tracking SDK's InstallReceiver base.
 */
using Android.Content;
using Com.Google.Ads.Conversiontracking;

namespace Slots.Android.Google.GoogleAdWords
{
    class GoogleAdWordsReceiver : InstallReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            base.OnReceive(context, intent);
        }
    }
}
