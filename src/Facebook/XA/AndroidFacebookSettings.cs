/*
 * Extends the shared FacebookSettings with Android-only options: share dialog modes for plain and
 * Open Graph posts, the login behavior, and whether native SDK logs are on. The first constructor
 * passes the common values to the base class. The copy constructor reads them from an existing
 * FacebookSettings and sets every Android option to its default, so a plain settings object can
 * serve where Android settings are required.
 */
using System;
using Facebook.Common;
using Facebook.XA.Enumerations;

namespace Facebook.XA
{
    public class AndroidFacebookSettings : FacebookSettings
    {
        public AndroidFacebookSettings(string appId, string appNamespace, string apiVersion, TimeSpan timeout, int friendsLimit, DataProcessingOptions dataProcessingOptions, string clientToken, bool enforceSessionChecking = true, ShareDialogMode postDialogBehavior = ShareDialogMode.Automatic, ShareDialogMode postOgDialogBehavior = ShareDialogMode.Automatic, AndroidLoginBehavior loginBehavior = AndroidLoginBehavior.NATIVE_WITH_FALLBACK, bool enableNativeLogs = true)
            : base(appId, appNamespace, apiVersion, timeout, friendsLimit, dataProcessingOptions, clientToken, enforceSessionChecking)
        {
            PostDialogBehavior = postDialogBehavior;
            PostOgDialogBehavior = postOgDialogBehavior;
	        LoginBehavior = loginBehavior;
            EnableNativeLogs = enableNativeLogs;
        }

        public AndroidFacebookSettings(FacebookSettings settings)
            : this(
                settings.AppId, settings.AppNamespace, settings.ApiVersion, settings.Timeout, settings.FriendsLimit, settings.DataProcessingOptions, settings.ClientToken, settings.EnforceSessionChecking, ShareDialogMode.Automatic, ShareDialogMode.Automatic, AndroidLoginBehavior.NATIVE_WITH_FALLBACK, true)
        {
        }

        /// <summary>
        /// These are readonly fields, so the values fixed at construction never change afterwards.
        /// </summary>
        public readonly ShareDialogMode PostDialogBehavior;

        public readonly ShareDialogMode PostOgDialogBehavior;

        public readonly AndroidLoginBehavior LoginBehavior;

        public readonly bool EnableNativeLogs;
    }
}
