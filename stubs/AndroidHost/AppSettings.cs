// Stand-in for the settings Android's app package brings along: writes the app's dynamic_config.json into its game
// folder, every server address pointing at the local stand-in of the game's servers.
using System.IO;
using Newtonsoft.Json.Linq;

namespace AndroidHost
{
    public static class AppSettings
    {
        public const string FileName = "dynamic_config.json";

        /// <summary>Writes the settings the app reads at boot; returns the file's path.</summary>
        public static string Write(string gameDir, string serverAddress)
        {
            var settings = new JObject
            {
                ["servers"] = new JObject
                {
                    ["api_server"] = serverAddress,
                    ["one_connect_server"] = serverAddress + "oneconnect",
                    ["one_connect_refresh_url"] = serverAddress + "oneconnect/refresh",
                    // No crash_logs_url: crash reports stay in the app's crash folder.
                },
                ["websockets"] = new JObject
                {
                    ["connect_timeout"] = "00:10.000",
                    ["send_timeout"] = "00:10.000",
                    ["disconnect_timeout"] = "00:05.000",
                    ["ping_interval"] = "00:30.000",
                    ["ping_timeout"] = "00:10.000",
                    ["unanswered_ping_timeout"] = "01:00.000",
                    ["answer_pings"] = true,
                    ["graceful_close"] = true,
                },
                // The app's manifest names no Facebook app ("YOUR_FACEBOOK_APP_ID"); the device has no account.
                ["social"] = new JObject
                {
                    ["fb_app_id"] = "YOUR_FACEBOOK_APP_ID",
                    ["fb_app_namespace"] = "lantavex",
                    ["fb_api_version"] = "v12.0",
                    ["fb_timeout_seconds"] = 30,
                    ["fb_friends_limit"] = 100,
                    ["fb_client_token"] = "YOUR_FACEBOOK_CLIENT_TOKEN",
                },
                // The vendor SDKs' keys and ids, for their stand-ins, which take any: push starts only with an Appboy key
                // and asks its token for the sender id; AppsFlyer tracks with the dev key, AdWords with the conversion id.
                ["other"] = new JObject
                {
                    ["adwords_conversion_id"] = "brivarix-local",
                    ["adwords_payment_label"] = "purchase",
                    ["appboy_sdk_key_fcm"] = "brivarix-local",
                    ["appboy_sender_id"] = "brivarix-local",
                    ["appsflyer_dev_key"] = "brivarix-local",
                    ["one_connect_client_id"] = "brivarix",
                },
            };

            Directory.CreateDirectory(gameDir);
            var path = Path.Combine(gameDir, FileName);
            File.WriteAllText(path, settings.ToString());
            return path;
        }
    }
}
