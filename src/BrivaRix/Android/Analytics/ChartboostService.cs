/*
 * Wraps the Chartboost SDK so that activity lifecycle calls, session start, back-press handling
 * and interstitial display all go to one shared Chartboost instance. OnCreate must run first,
 * because it sets IsEnabled from the credentials and creates and configures the instance that
 * every other method uses. Each public method returns at once when IsEnabled is false. Each also
 * catches and logs any exception under its own method name, so SDK failures never reach the
 * activity.
 */
using Android.App;
using Com.Chartboost.Sdk;
using XLog;

namespace BrivaRix.Android.Analytics
{
    public class ChartboostService
    {
        /// <summary>
        /// Stays null until OnCreate gets past its credential check; if IsEnabled is set true by
        /// hand before that, calls hit this null field and the exception is caught and logged.
        /// </summary>
        private Chartboost _chartboost;

        public bool IsEnabled { get; set; }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ChartboostService));

        public void OpenSession()
        {
            if (!IsEnabled)
            {
                return;
            }

            try
            {
                _chartboost.StartSession();
            }
            catch (System.Exception ex)
            {
                Log.Error(nameof(OpenSession), ex);
            }
        }

        public void OnStop(Activity activity)
        {
            if (!IsEnabled)
            {
                return;
            }

            try
            {
                _chartboost.OnStop(activity);
            }
            catch (System.Exception ex)
            {
                Log.Error(nameof(OnStop), ex);
            }
        }

        public void OnStart(Activity activity)
        {
            if (!IsEnabled)
            {
                return;
            }

            try
            {
                _chartboost.OnStart(activity);
                // Runs inside this try, but OpenSession has its own handler, so a session failure
                // is logged under OpenSession and not under OnStart.
                OpenSession();
            }
            catch (System.Exception ex)
            {
                Log.Error(nameof(OnStart), ex);
            }
        }

        public void OnDestroy(Activity activity)
        {
            if (!IsEnabled)
            {
                return;
            }

            try
            {
                _chartboost.OnDestroy(activity);
            }
            catch (System.Exception ex)
            {
                Log.Error(nameof(OnDestroy), ex);
            }
        }

        public bool OnBackPressed()
        {
            if (!IsEnabled)
            {
                // False reports the press as not consumed here, so the activity does its own back
                // handling; the same value is returned after an SDK exception.
                return false;
            }

            try
            {
                return _chartboost.OnBackPressed();
            }
            catch (System.Exception ex)
            {
                Log.Error(nameof(OnBackPressed), ex);
                return false;
            }
        }

        public void ShowAds()
        {
            if (!IsEnabled)
            {
                return;
            }

            try
            {
                _chartboost?.ShowInterstitial();
            }
            catch (System.Exception ex)
            {
                Log.Error(nameof(ShowAds), ex);
            }
        }

        public void OnCreate(Activity activity, string appId, string appSignature)
        {
            // Both values must be non-empty; for example, an app id with an empty signature
            // disables every method of this class until OnCreate runs again.
            IsEnabled = !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appSignature);
            if (!IsEnabled)
            {
                return;
            }

            try
            {
                _chartboost = Chartboost.SharedChartboost();
                _chartboost.AppID = appId;
                _chartboost.AppSignature = appSignature;
                _chartboost.ImpressionsUseActivities = true;

                _chartboost.OnCreate(activity,
                    appId,
                    appSignature,
                    null);
            }
            catch (System.Exception ex)
            {
                Log.Error(nameof(OnCreate), ex);
            }
        }
    }
}
