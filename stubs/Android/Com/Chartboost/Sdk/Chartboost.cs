// Stands in for the Chartboost ads SDK, on a device with no reach to the ad servers: sessions are kept with the
// activity's lifecycle, and no ad is ever loaded, so none is shown.
using Android.App;

namespace Com.Chartboost.Sdk
{
    public class Chartboost : Java.Lang.Object
    {
        private static readonly Chartboost Shared = new Chartboost();

        public static Chartboost SharedChartboost() => Shared;

        public string AppID { get; set; }

        public string AppSignature { get; set; }

        public bool ImpressionsUseActivities { get; set; }

        public Activity Activity { get; private set; }

        public int Sessions { get; private set; }

        public void OnCreate(Activity activity, string appId, string appSignature, Java.Lang.Object chartboostDelegate)
        {
            Activity = activity;
            AppID = appId;
            AppSignature = appSignature;
        }

        public void OnStart(Activity activity) => Activity = activity;

        public void OnStop(Activity activity) { }

        public void OnDestroy(Activity activity)
        {
            if (Activity == activity)
                Activity = null;
        }

        public void StartSession() => Sessions++;

        /// <summary>True when an ad was on screen and the back press closed it; no ad ever is.</summary>
        public bool OnBackPressed() => false;

        /// <summary>Shows a loaded interstitial; none is ever loaded.</summary>
        public void ShowInterstitial() { }
    }
}
