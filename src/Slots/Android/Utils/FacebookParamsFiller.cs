/*
 * Expands a Facebook app-link bundle into request parameters by reading its target_url and copying
 * that URL's query pairs into the dictionary.
 */
using System.Collections.Generic;
using Core.Http;

namespace Slots.Android.Utils
{
    public class FacebookParamsFiller : IParamsFiller
    {
        private const string FacebookBundleKey  = "al_applink_data";
        private const string FacebookTargetUrlKey = "target_url";

        public bool Fill (string key, object value, Dictionary<string, string> dict)
        {

            // Returning false reports that this key was not handled; a matching key returns true
            // even when the value is not a Bundle or has no target_url.
            if (key != FacebookBundleKey)
                return false;

            var b = value as global::Android.OS.Bundle;
            if (b != null)
            {
                var targetUrl = b.GetString (FacebookTargetUrlKey);
                if (targetUrl != null)
                {
                    foreach (var keyPair in UriUtil.ParseQueryString (targetUrl, false))
                    {
                        // Existing keys win, e.g. query a=1&b=2 into a dictionary already holding
                        // a adds only b.
                        if (!dict.ContainsKey (keyPair.Key))
                            dict.Add (keyPair.Key, keyPair.Value);
                    }
                }
            }
            return true;
        }

    }
}
