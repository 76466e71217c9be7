// Stands in for the Appboy (Braze) SDK's entry point, on a device whose app has no reach to the Braze servers:
// configuration and the user and push token are held, and the data flush has nowhere to go. Each step is logged.
using Android.Content;
using Android.Util;
using Com.Appboy.Configuration;

namespace Com.Appboy
{
    public class Appboy : Java.Lang.Object
    {
        private const string Tag = "Appboy";

        private static Appboy _instance;
        private static AppboyConfig _config;

        public static IAppboyNotificationFactory CustomAppboyNotificationFactory { get; set; }

        public static Appboy GetInstance(Context context) => _instance ?? (_instance = new Appboy());

        /// <summary>Takes the configuration for the next start of the SDK; true when it was taken.</summary>
        public static bool Configure(Context context, AppboyConfig config)
        {
            _config = config;
            Log.Info(Tag, $"configured with API key {config.ApiKey}");
            return true;
        }

        public string UserId { get; private set; }

        public string PushToken { get; private set; }

        public void ChangeUser(string userId)
        {
            UserId = userId;
            Log.Info(Tag, $"user {userId}");
        }

        public void RegisterAppboyPushMessages(string registrationId)
        {
            PushToken = registrationId;
            Log.Info(Tag, $"push token {registrationId}");
        }

        /// <summary>Sends the data held to the Braze servers, which cannot be reached: it stays held.</summary>
        public void RequestImmediateDataFlush()
        {
            Log.Info(Tag, "data flush asked; the Braze servers cannot be reached, the data stays held");
        }
    }
}
