/*
 * Logs app events through an Android AppEventsLogger for the given activity, checking each event
 * name first. The logger is created lazily on first use and replaced whenever UpdateLogger
 * receives a different access token. Both LogEvent overloads send the parameters as a Bundle when
 * given and otherwise call the overloads without one.
 */
using System.Collections.Generic;
using Android.App;
using Com.Facebook.Appevents;
using Facebook.Common;
using Facebook.XA.Extensions;

namespace Facebook.XA
{
    public class AndroidAppEvents : IAppEvents
    {
        /// <summary>
        /// Static, so one validator is shared by every instance.
        /// </summary>
        private static readonly AppEventValidator Validator = new AppEventValidator();
        private AppEventsLogger _logger;

        private readonly Activity _activity;
        private string _accessToken;

        public AndroidAppEvents(Activity activity)
        {
            _activity = activity;
        }

        public void LogEvent(string name, IReadOnlyDictionary<string, string> parameters = null)
        {
            Validator.ValidateNameAndThrow(name);

            if (parameters != null)
                Logger.LogEvent(name, parameters.ToBundle());
            else
                Logger.LogEvent(name);
        }

        public void LogEvent(string name, double valueToSum, IReadOnlyDictionary<string, string> parameters = null)
        {
            Validator.ValidateNameAndThrow(name);

            if (parameters != null)
                Logger.LogEvent(name, valueToSum, parameters.ToBundle());
            else
                Logger.LogEvent(name, valueToSum);
        }

        public void UpdateLogger(string accessToken)
        {
            // A repeated token, including null twice, keeps the current logger; any change
            // discards it and builds a new one.
            if (_accessToken != accessToken)
            {
                _accessToken = accessToken;
                _logger = CreateNewLogger();
            }
        }

        private AppEventsLogger Logger
        {
            get
            {
                if (_logger == null)
                    _logger = CreateNewLogger();

                return _logger;
            }
        }

        private AppEventsLogger CreateNewLogger()
        {
            return AppEventsLogger.NewLogger(_activity);
        }
    }
}
