// Stands in for Com.Facebook.Login.LoginManager: the Facebook login. The device has no Facebook account to log in
// with: every login ends as cancelled by the user, and there is nothing to log out of.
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

        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions) => _callback?.OnCancel();

        public void LogInWithPublishPermissions(Activity activity, ICollection<string> permissions) => _callback?.OnCancel();

        public void ReauthorizeDataAccess(Activity activity) => _callback?.OnCancel();

        public void LogOut()
        {
        }
    }
}
