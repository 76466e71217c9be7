// Stands in for Com.Facebook.FacebookSdk: the Facebook SDK's settings, held as they are set.
using System.Collections.Generic;
using Android.Content;

namespace Com.Facebook
{
    public static class FacebookSdk
    {
        private static readonly HashSet<LoggingBehavior> LoggingBehaviors = new HashSet<LoggingBehavior>();

        public static bool IsInitialized { get; private set; }

        public static string ApplicationId { get; set; }

        public static string GraphApiVersion { get; set; }

        public static bool IsDebugEnabled { get; set; }

        public static bool AutoLogAppEventsEnabled { get; set; }

        public static string[] DataProcessingOptions { get; private set; }

        public static void AddLoggingBehavior(LoggingBehavior behavior) => LoggingBehaviors.Add(behavior);

        public static void SetDataProcessingOptions(string[] options) => DataProcessingOptions = options;

        /// <summary>
        /// Country and state are dropped; only the options are kept.
        /// </summary>
        public static void SetDataProcessingOptions(string[] options, int country, int state) => DataProcessingOptions = options;

        public static void SdkInitialize(Context applicationContext, IInitializeCallback callback)
        {
            IsInitialized = true;
            callback?.OnInitialized();
        }

        public interface IInitializeCallback : Android.Runtime.IJavaObject
        {
            void OnInitialized();
        }
    }
}
