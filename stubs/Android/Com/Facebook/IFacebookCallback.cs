// Stands in for Com.Facebook.IFacebookCallback: told how a Facebook dialog or login ended.
namespace Com.Facebook
{
    public interface IFacebookCallback : Android.Runtime.IJavaObject
    {
        void OnCancel();

        void OnError(FacebookException error);

        void OnSuccess(Java.Lang.Object result);
    }
}
