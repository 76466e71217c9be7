// Stands in for Com.Facebook.Login.LoginResult: the token of a login and the permissions it changed.
using System.Collections.Generic;

namespace Com.Facebook.Login
{
    public class LoginResult : Java.Lang.Object
    {
        internal LoginResult(AccessToken accessToken)
        {
            AccessToken = accessToken;
            RecentlyGrantedPermissions = accessToken.Permissions;
            RecentlyDeniedPermissions = accessToken.DeclinedPermissions;
        }

        public AccessToken AccessToken { get; private set; }

        public ICollection<string> RecentlyGrantedPermissions { get; private set; }

        public ICollection<string> RecentlyDeniedPermissions { get; private set; }
    }
}
