// Stands in for Com.Facebook.AccessToken: a Facebook login's token. The device's own account signs in (LoginManager)
// with a token of its own, current until a logout or the end of the process; there is none before.
using System;
using System.Collections.Generic;

namespace Com.Facebook
{
    public class AccessToken : Java.Lang.Object
    {
        private AccessToken()
        {
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        /// <summary>The device's own Facebook account: its id is the device's id.</summary>
        internal const string AccountName = "Device Owner";

        internal static string AccountId => Android.Provider.Settings.Secure.GetString(null, Android.Provider.Settings.Secure.AndroidId);

        public string Token { get; private set; }

        public ICollection<string> Permissions { get; private set; }

        public ICollection<string> DeclinedPermissions { get; private set; }

        public Java.Util.Date Expires { get; private set; }

        public Java.Util.Date DataAccessExpirationTime { get; private set; }

        public bool IsExpired => Expires == null || !Expires.After(new Java.Util.Date());

        public bool IsDataAccessExpired => DataAccessExpirationTime == null || !DataAccessExpirationTime.After(new Java.Util.Date());

        /// <summary>A new token of the device's account with the asked permissions granted, good for 60 days.</summary>
        internal static AccessToken SignIn(ICollection<string> permissions)
        {
            var now = DateTimeOffset.UtcNow;
            return new AccessToken
            {
                Token = Guid.NewGuid().ToString("N"),
                Permissions = new List<string>(permissions),
                DeclinedPermissions = new List<string>(),
                Expires = new Java.Util.Date(now.AddDays(60).ToUnixTimeMilliseconds()),
                DataAccessExpirationTime = new Java.Util.Date(now.AddDays(90).ToUnixTimeMilliseconds()),
            };
        }
    }
}
