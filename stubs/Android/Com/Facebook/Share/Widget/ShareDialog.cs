// Stands in for Com.Facebook.Share.Widget.ShareDialog: shares to Facebook. With no Facebook account on the device
// the dialog ends as cancelled by the user.
using Android.App;
using Com.Facebook.Share.Model;

namespace Com.Facebook.Share.Widget
{
    public class ShareDialog : Java.Lang.Object
    {
        private IFacebookCallback _callback;

        public ShareDialog(Activity activity)
        {
        }

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback) => _callback = callback;

        /// <summary>
        /// OnCancel runs at once inside Show, whereas the SDK reports through the callback manager
        /// after the dialog's activity returns.
        /// </summary>
        public void Show(ShareContent content, Mode mode) => _callback?.OnCancel();

        public sealed class Mode : Java.Lang.Object
        {
            private readonly string _name;

            private Mode(string name)
            {
                _name = name;
            }

            public static Mode Automatic { get; } = new Mode("AUTOMATIC");
            public static Mode Native { get; } = new Mode("NATIVE");
            public static Mode Web { get; } = new Mode("WEB");
            public static Mode Feed { get; } = new Mode("FEED");

            public static Mode ValueOf(string name)
            {
                foreach (var value in new[] { Automatic, Native, Web, Feed })
                    if (value._name == name)
                        return value;
                throw new Java.Lang.IllegalArgumentException("No enum constant com.facebook.share.widget.ShareDialog.Mode." + name);
            }

            public override string ToString() => _name;
        }
    }
}
