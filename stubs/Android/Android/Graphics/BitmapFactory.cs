// Stands in for Android.Graphics.BitmapFactory: decodes an image resource; there is no image for an id of 0.
using Android.Content.Res;

namespace Android.Graphics
{
    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Resources res, int id) => id == 0 ? null : new Bitmap(id);

        /// <summary>Decodes an image stream; an empty stream holds no image.</summary>
        public static Bitmap DecodeStream(System.IO.Stream stream) => stream == null || stream.ReadByte() < 0 ? null : new Bitmap(0);
    }
}
