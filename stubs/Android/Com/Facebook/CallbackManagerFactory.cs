// Stands in for Com.Facebook.CallbackManagerFactory: makes a callback manager. The stand-in's Facebook dialogs end
// at once, never through an activity result, so no result is ever one of Facebook's.
using Android.Content;

namespace Com.Facebook
{
    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create() => new CallbackManager();

        private sealed class CallbackManager : Java.Lang.Object, ICallbackManager
        {
            public bool OnActivityResult(int requestCode, int resultCode, Intent data) => false;
        }
    }
}
