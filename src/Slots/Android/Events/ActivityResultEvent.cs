/*
 * Holds the request code, result code and data intent of one activity result, set once in the
 * constructor.
 */
using Android.App;
using Android.Content;

namespace Slots.Android.Events
{
    public class ActivityResultEvent
    {
        public ActivityResultEvent(int requestCode, Result resultCode, Intent data)
        {
            RequestCode = requestCode;
            ResultCode = resultCode;
            Data = data;
        }

        public int RequestCode { get; private set; }
        public Result ResultCode { get; private set; }
        public Intent Data { get; private set; }
    }
}
