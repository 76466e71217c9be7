// Stands in for the Appboy (Braze) SDK's AppboyConfig: the SDK's settings, made with its Builder.
namespace Com.Appboy.Configuration
{
    /// <summary>
    /// Keeps only the API key and the FCM flag, and Build returns the Builder's one instance, where
    /// the SDK's Build makes a new config.
    /// </summary>
    public class AppboyConfig : Java.Lang.Object
    {
        public string ApiKey { get; private set; }

        public bool IsFirebaseCloudMessagingRegistrationEnabled { get; private set; }

        public class Builder : Java.Lang.Object
        {
            private readonly AppboyConfig _config = new AppboyConfig();

            public Builder SetApiKey(string apiKey)
            {
                _config.ApiKey = apiKey;
                return this;
            }

            public Builder SetIsFirebaseCloudMessagingRegistrationEnabled(bool enabled)
            {
                _config.IsFirebaseCloudMessagingRegistrationEnabled = enabled;
                return this;
            }

            public AppboyConfig Build() => _config;
        }
    }
}
