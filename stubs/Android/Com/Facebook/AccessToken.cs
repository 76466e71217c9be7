// Stands in for Com.Facebook.AccessToken: a Facebook login's token. The device has no Facebook account, so there is
// no current token.
using System.Collections.Generic;

namespace Com.Facebook
{
    public class AccessToken : Java.Lang.Object
    {
        private AccessToken()
        {
        }

        public static AccessToken CurrentAccessToken => null;

        public string Token { get; private set; }

        public ICollection<string> Permissions { get; private set; }

        public ICollection<string> DeclinedPermissions { get; private set; }

        public Java.Util.Date Expires { get; private set; }

        public Java.Util.Date DataAccessExpirationTime { get; private set; }

        public bool IsExpired => Expires == null || !Expires.After(new Java.Util.Date());

        public bool IsDataAccessExpired => DataAccessExpirationTime == null || !DataAccessExpirationTime.After(new Java.Util.Date());
    }
}
