/*
 * Read-only configuration for the Facebook client, set once through a constructor; session
 * checking is on unless the caller passes false.
 */
using System;

namespace Facebook.Common
{
    public class FacebookSettings
    {
        public readonly string ApiVersion;
        public readonly string AppId;
        public readonly string AppNamespace;
        public readonly TimeSpan Timeout;
        public readonly int FriendsLimit;
        public readonly DataProcessingOptions DataProcessingOptions;
        public readonly string ClientToken;
        public readonly bool EnforceSessionChecking;

        public FacebookSettings(
            string appId,
            string appNamespace,
            string apiVersion,
            TimeSpan timeout,
            int friendsLimit,
            DataProcessingOptions dataProcessingOptions,
            string clientToken,
            bool enforceSessionChecking = true)
        {
            AppId = appId;
            AppNamespace = appNamespace;
            ApiVersion = apiVersion;
            Timeout = timeout;
            FriendsLimit = friendsLimit;
            DataProcessingOptions = dataProcessingOptions;
            ClientToken = clientToken;
            EnforceSessionChecking = enforceSessionChecking;
        }

        /// <summary>
        /// Copies every field; the DataProcessingOptions object is shared with the source, not
        /// duplicated.
        /// </summary>
        public FacebookSettings(FacebookSettings settings) :
            this(settings.AppId,
                settings.AppNamespace,
                settings.ApiVersion,
                settings.Timeout,
                settings.FriendsLimit,
                settings.DataProcessingOptions,
                settings.ClientToken,
                settings.EnforceSessionChecking)
        {
        }

        /// <summary>
        /// Joins app id and client token with a vertical bar, so app id "123" and token "abc" give
        /// "123|abc"; a null part contributes an empty string.
        /// </summary>
        public string ClientAccessToken => AppId + "|" + ClientToken;
    }
}
