// Stands in for the Appboy (Braze) SDK's AppboyConfigurationProvider: the settings a push notification is made with.
using Android.Content;

namespace Com.Appboy.Configuration
{
    public class AppboyConfigurationProvider : Java.Lang.Object
    {
        public AppboyConfigurationProvider(Context context)
        {
            SmallNotificationIconResourceId = context.Resources.GetIdentifier("icon", "drawable", context.PackageName);
        }

        /// <summary>The app's icon resource, as the notifications' small icon.</summary>
        public int SmallNotificationIconResourceId { get; }
    }
}
