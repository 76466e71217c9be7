/*
 * Builds named analytics events, each an EsEvent with an event name and ordered string key and
 * value pairs, for login tracking and error reporting. Every factory passes its arguments through
 * Value unchanged, so a null argument becomes a null value under its key.
 */
using System.Collections.Generic;

namespace Slots.Common.Analytics.EventStreaming.Events
{
    /// <summary>
    /// The analytics events the game writes.
    /// </summary>
    public static class EsEvents
    {
        /// <summary>
        /// Maps thirteen parameters to snake_case keys in the same order; for example, appsFlyerId
        /// becomes appsflyer_id and reloadElapsed becomes reload_elapsed. The elapsed times must
        /// arrive already formatted as strings.
        /// </summary>
        public static EsEvent LoginTrackingAndroid(string funnelId, string linkType, string url, string credentialType,
            string credentialValue, string carrier, string userAgent, string appsFlyerId, string deviceId,
            string advertisingId, string serial, string reloadElapsed, string resumeElapsed)
        {
            return new EsEvent("login_tracking_android",
                Value("funnel_id", funnelId), Value("link_type", linkType), Value("url", url),
                Value("credential_type", credentialType), Value("credential_value", credentialValue),
                Value("carrier", carrier), Value("user_agent", userAgent), Value("appsflyer_id", appsFlyerId),
                Value("device_id", deviceId), Value("advertising_id", advertisingId), Value("serial", serial),
                Value("reload_elapsed", reloadElapsed), Value("resume_elapsed", resumeElapsed));
        }

        /// <summary>
        /// Emits the type, error and exception fields under the event name application_error.
        /// </summary>
        public static EsEvent ApplicationError(string type, string error, string exception)
        {
            return new EsEvent("application_error", Value("type", type), Value("error", error),
                Value("exception", exception));
        }

        /// <summary>
        /// Has the same three fields as ApplicationError and differs only in its event name,
        /// feature_error.
        /// </summary>
        public static EsEvent FeatureError(string type, string error, string exception)
        {
            return new EsEvent("feature_error", Value("type", type), Value("error", error),
                Value("exception", exception));
        }

        /// <summary>
        /// The shared helper that gives every event the same pair shape; it neither trims nor
        /// validates the name or the value.
        /// </summary>
        private static KeyValuePair<string, string> Value(string name, string value) =>
            new KeyValuePair<string, string>(name, value);
    }
}
