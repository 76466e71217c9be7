/*
 * Process-wide holder of the Google Play advertising id and the limit-ad-tracking flag. Initialize
 * stores the application context, clears the id and starts a background lookup through
 * AdvertisingIdClient. Until that lookup finishes, AdvertisingId is null and
 * IsLimitAdTrackingEnabled returns its previous value, which is false at first. A failed lookup
 * leaves the id as an empty string.
 */
namespace BrivaRix.Android
{
    using System;
    using System.Threading.Tasks;

    using global::Android.Content;
    using global::Google.Ads.Identifier;

    public class GPService
    {
        /// <summary>
        /// Lazy&lt;T&gt; is thread-safe by default, so concurrent first reads of Instance get the
        /// same object.
        /// </summary>
        private static readonly Lazy<GPService> _instance =
            new Lazy<GPService>(() => new GPService());

        private string _advertisingId;

        private bool _isLimitAdTrackingEnabled = false;

        private Context _context;

        private GPService()
        {
        }

        public static GPService Instance
        {
            get
            {
                return _instance.Value;
            }
        }

        public void Initialize(Context ctx)
        {
            // The application context is kept rather than the activity, so the singleton does not
            // hold the activity.
            _context = ctx.ApplicationContext;
            _advertisingId = null;

            if (_context != null)
            {
                // The lookup runs on the thread pool so Initialize returns at once. Each
                // Initialize call starts another lookup.
                Task.Run(async () =>
                {
                    var c = _context;
                    try
                    {
                        UpdateAdvertisingId(c);
                    }
                    catch (Exception)
                    {
                    }
                });
            }
        }

        public string AdvertisingId
        {
            get
            {
                return _advertisingId;
            }
        }

        public bool IsLimitAdTrackingEnabled()
        {
            return _isLimitAdTrackingEnabled;
        }

        private void UpdateAdvertisingId(Context context)
        {
            try
            {
                var gpsInfo = AdvertisingIdClient.GetAdvertisingIdInfo(_context);
                _advertisingId = gpsInfo.Id;
                _isLimitAdTrackingEnabled = gpsInfo.IsLimitAdTrackingEnabled;
            }
            catch (Exception)
            {
                // Only the id is reset on failure; the tracking flag keeps its last value.
                _advertisingId = "";
            }
        }
    }
}
