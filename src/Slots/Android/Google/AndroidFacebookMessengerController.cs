/*
 * Opens the messenger app whose package name comes from dynamic config, and falls back to a store
 * page built from a config link pattern when the app cannot be launched. Both config values are
 * read once in the constructor, so later config changes are not picked up by an existing instance.
 */
using Android.Content;
using Slots.Common;
using Slots.Common.Config;

namespace Slots.Android.Google
{
    public class AndroidFacebookMessengerController : IFacebookMessengerController
    {
        private readonly Context _applicationContext;

        private readonly string _messengerIntentName;
        
        private readonly string _googlePlayApplicationLinkPattern;

        public AndroidFacebookMessengerController(Context applicationContext, DynamicConfig dynamicConfig)
        {
            _applicationContext = applicationContext;
            _messengerIntentName = dynamicConfig.GetValueSafe<string>("social:fb_messenger_intent_name");
            _googlePlayApplicationLinkPattern = dynamicConfig.GetValueSafe<string>("social:google_play_application_link_pattern");
        }

        public void OpenMessenger()
        {
            // When the package name is missing, the package lookup is skipped. A null launch
            // intent means the package is not installed or has no launchable activity.
            var intent = string.IsNullOrEmpty(_messengerIntentName) ? null : _applicationContext.PackageManager.GetLaunchIntentForPackage(_messengerIntentName);

            if (null == intent)
            {
                // A store link needs both the pattern and the package name, so without either one
                // nothing is opened.
                if (string.IsNullOrEmpty(_googlePlayApplicationLinkPattern) || string.IsNullOrEmpty(_messengerIntentName))
                    return;

                intent = new Intent(Intent.ActionView);
                // The package name fills the {0} slot of the pattern. For example, the pattern
                // "x?id={0}" with package "a.b" gives "x?id=a.b".
                intent.SetData(global::Android.Net.Uri.Parse(string.Format(_googlePlayApplicationLinkPattern, _messengerIntentName)));
            }

            // The intent is started from an application context rather than an activity, which
            // requires the NewTask flag.
            intent.SetFlags(ActivityFlags.NewTask);
            _applicationContext.StartActivity(intent);
        }
    }
}
