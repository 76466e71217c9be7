// Stands in for the AppsFlyer SDK's AppsFlyerLib on a device with no reach to the AppsFlyer servers: it keeps its
// settings and a device id of its own, tracking starts but the conversion data cannot be fetched, and the events
// tracked are held, unsent. Each step is logged.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Util;

namespace Com.Appsflyer
{
    public class AppsFlyerLib : Java.Lang.Object
    {
        private readonly string _uid = $"{DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()}-{Math.Abs(Guid.NewGuid().GetHashCode())}";
        private IAppsFlyerConversionListener _conversionListener;

        public static AppsFlyerLib Instance { get; } = new AppsFlyerLib();

        public string SdkVersion => "stand-in";

        public bool CollectIMEI { get; private set; } = true;

        public bool CollectAndroidID { get; private set; } = true;

        public string CustomerUserId { get; private set; }

        public string DevKey { get; private set; }

        public List<string> UnsentEvents { get; } = new List<string>();

        public string GetAppsFlyerUID(Context context) => _uid;

        public void SetCollectIMEI(bool isCollect) => CollectIMEI = isCollect;

        public void SetCollectAndroidID(bool isCollect) => CollectAndroidID = isCollect;

        public void SetCustomerUserId(string id) => CustomerUserId = id;

        public void RegisterConversionListener(Context context, IAppsFlyerConversionListener conversionDataListener) =>
            _conversionListener = conversionDataListener;

        /// <summary>Starts tracking; the request for the conversion data fails, and the listener is told so.</summary>
        public void StartTracking(Application application, string key)
        {
            DevKey = key;
            Log.Info("AppsFlyer", $"tracking started with dev key {key}, customer user id {CustomerUserId}");
            _conversionListener?.OnConversionDataFail("Network error: AppsFlyer servers cannot be reached");
        }

        /// <summary>Tracks an event; a null name is the install (launch) event.</summary>
        public void TrackEvent(Context context, string eventName, IDictionary<string, Java.Lang.Object> eventValues)
        {
            lock (UnsentEvents)
                UnsentEvents.Add(eventName ?? "install");
            Log.Info("AppsFlyer", $"event {eventName ?? "install"} held, unsent");
        }
    }
}
