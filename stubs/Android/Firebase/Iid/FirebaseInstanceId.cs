// Stands in for Firebase.Iid.FirebaseInstanceId on a device with no reach to Google's services: the token for a sender
// is made on the device and kept for the app's run; without a sender none can be had.
using System;
using System.Collections.Generic;
using Android.Util;

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string GetToken(string authorizedEntity, string scope)
        {
            if (string.IsNullOrEmpty(authorizedEntity))
                throw new Java.IO.IOException("INVALID_SENDER");
            lock (_tokens)
            {
                if (!_tokens.TryGetValue(authorizedEntity + "/" + scope, out var token))
                {
                    token = $"{authorizedEntity}:{Guid.NewGuid():N}";
                    _tokens.Add(authorizedEntity + "/" + scope, token);
                    Log.Info("FirebaseInstanceId", $"{scope} token for sender {authorizedEntity}: {token}");
                }
                return token;
            }
        }
    }
}
