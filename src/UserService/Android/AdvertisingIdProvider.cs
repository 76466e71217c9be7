using System;
using System.Threading.Tasks;
using Google.Ads.Identifier;
using UserService.Authentication;

namespace UserService.Android
{
    /// <summary>
    /// Reads the Google Play advertising id of the device. The Play services lookup blocks, so it
    /// runs off the calling thread; when it fails (no Play services) the id is empty, as GPService
    /// has it, so sign-in still goes on.
    /// </summary>
    public class AdvertisingIdProvider : IAdvertisingIdProvider
    {
        private readonly global::Android.App.Activity _activity;

        public AdvertisingIdProvider(global::Android.App.Activity activity)
        {
            _activity = activity;
        }

        public Task<string> GetAdvertisingId()
        {
            return Task.Run(() =>
            {
                try
                {
                    return AdvertisingIdClient.GetAdvertisingIdInfo(_activity.ApplicationContext).Id ?? string.Empty;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            });
        }
    }
}
