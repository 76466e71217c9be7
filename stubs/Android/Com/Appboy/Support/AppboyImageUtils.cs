// Stands in for the Appboy (Braze) SDK's AppboyImageUtils: downloads an image; without network there is none.
using Android.Graphics;

namespace Com.Appboy.Support
{
    public static class AppboyImageUtils
    {
        public static Bitmap GetBitmap(Android.Net.Uri uri) => null;
    }
}
