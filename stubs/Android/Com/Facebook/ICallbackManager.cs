// Stands in for Com.Facebook.ICallbackManager: routes an activity result to the Facebook callback waiting for it.
using Android.Content;

namespace Com.Facebook
{
    public interface ICallbackManager : Android.Runtime.IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }
}
