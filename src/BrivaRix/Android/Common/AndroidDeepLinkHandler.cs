/*
 * Routes Android intents into the shared deep-link handling and tags each link with its source.
 * Until OnGameInitialized is called, HandleIntent only records the link in LastLink and keeps the
 * intent; OnGameInitialized then replays that intent once. After that, each intent is checked by
 * HandleAppboy and then by HandleFacebook, so one intent can lead to two HandleLink calls. For
 * example, a browsable view intent whose data holds the app scheme matches both.
 */
namespace BrivaRix.Android.Common
{
    using System;
    using System.Linq;

    using ZALVETIA.Common.DeepLinks;

    using Slots.Common.DeepLinks;
    using Slots.Common.DeviceInfo;

    public class AndroidDeepLinkHandler : DeepLinkHandler
    {
        private const string FbPackageName = "com.facebook.application";

        /// <summary>
        /// Set by OnGameInitialized and never cleared; until then intents are buffered instead of
        /// handled.
        /// </summary>
        private bool _gameInitialized;
        /// <summary>
        /// Only the latest intent received before initialization is kept; an earlier one is
        /// overwritten.
        /// </summary>
        private global::Android.Content.Intent _intent;

        public AndroidDeepLinkHandler(IKeyValueStorage userSettings)
            : base(userSettings)
        {
        }

        public void OnGameInitialized()
        {
            _gameInitialized = true;

            if (_intent != null)
            {
                HandleIntent(_intent);
                // Cleared after the replay so a later OnGameInitialized call does not handle the
                // same intent twice.
                _intent = null;
            }
        }

        public void HandleIntent(global::Android.Content.Intent intent)
        {
            if (intent == null)
            {
                return;
            }

            if (!_gameInitialized)
            {
                // LastLink is set at once with an unknown source, because the intent is not
                // classified until the replay.
                LastLink = new DeepLinkData(intent.DataString, DeepLinkSources.Unknown, GetLinkType());
                _intent = intent;

                return;
            }

            HandleAppboy(intent);
            HandleFacebook(intent);
        }

        private void HandleFacebook(global::Android.Content.Intent intent)
        {
            if (!string.IsNullOrEmpty(intent.DataString) && intent.Action != null)
            {
                var linkType = GetLinkType();

                // Matches actions that start with the package constant, or a view action that
                // carries the browsable category.
                if (intent.Action.StartsWith(FbPackageName) || (intent.Action == global::Android.Content.Intent.ActionView && intent.HasCategory(global::Android.Content.Intent.CategoryBrowsable)))
                {
                    HandleLink(new DeepLinkData(intent.DataString, DeepLinkSources.Facebook, linkType));
                }
            }
        }

        private void HandleAppboy(global::Android.Content.Intent intent)
        {
            var deepLink = string.Empty;
            LinkType linkType = GetLinkType();

            // Data containing the app scheme takes priority, then the "uri" string extra. With
            // neither, nothing is handled.
            if (!string.IsNullOrEmpty(intent.DataString) && intent.DataString.Contains("brivarix://"))
            {
                deepLink = intent.DataString;
            }
            else if (intent.Extras != null && intent.Extras.ContainsKey("uri"))
            {
                deepLink = intent.Extras.GetString("uri");
            }

            if (!string.IsNullOrEmpty(deepLink))
            {
                HandleLink(new DeepLinkData(deepLink, DeepLinkSources.Appboy, linkType));
            }
        }
    }
}
