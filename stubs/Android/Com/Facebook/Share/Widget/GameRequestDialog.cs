// Stands in for Com.Facebook.Share.Widget.GameRequestDialog: sends a game request. With no Facebook account on the
// device the dialog ends as cancelled by the user.
using System.Collections.Generic;
using Android.App;
using Com.Facebook.Share.Model;

namespace Com.Facebook.Share.Widget
{
    public class GameRequestDialog : Java.Lang.Object
    {
        private IFacebookCallback _callback;

        public GameRequestDialog(Activity activity)
        {
        }

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback) => _callback = callback;

        public void Show(GameRequestContent content) => _callback?.OnCancel();

        public class Result : Java.Lang.Object
        {
            private Result()
            {
            }

            public string RequestId { get; private set; }

            public IList<string> RequestRecipients { get; private set; }
        }
    }
}
