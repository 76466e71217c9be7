// Stands in for Android.Content.ContentResolver: the stand-in device has no content providers installed.
namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values)
        {
            throw new Java.Lang.IllegalArgumentException("Unknown URL " + url);
        }
    }
}
