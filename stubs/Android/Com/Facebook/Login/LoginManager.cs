// Stands in for Com.Facebook.Login.LoginManager: the Facebook login. A read login signs the device's own account in
// with a token of its own and the asked permissions; publish logins and reauthorization end as cancelled by the user.
using System.Collections.Generic;
using Android.App;

namespace Com.Facebook.Login
{
    public class LoginManager : Java.Lang.Object
    {
        private IFacebookCallback _callback;

        public static LoginManager Instance { get; } = new LoginManager();

        public LoginBehavior LoginBehavior { get; private set; } = LoginBehavior.NativeWithFallback;

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback) => _callback = callback;

        public LoginManager SetLoginBehavior(LoginBehavior loginBehavior)
        {
            LoginBehavior = loginBehavior;
            return this;
        }

        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            AccessToken.CurrentAccessToken = AccessToken.SignIn(permissions);
            _callback?.OnSuccess(new LoginResult(AccessToken.CurrentAccessToken));
        }

        public void LogInWithPublishPermissions(Activity activity, ICollection<string> permissions) => _callback?.OnCancel();

        public void ReauthorizeDataAccess(Activity activity) => _callback?.OnCancel();

        public void LogOut() => AccessToken.CurrentAccessToken = null;
    }
}
