// Stands in for Android.Graphics.BitmapFactory: decodes an image resource; there is no image for an id of 0.
using Android.Content.Res;

namespace Android.Graphics
{
    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Resources res, int id) => id == 0 ? null : new Bitmap(id);
    }
}
