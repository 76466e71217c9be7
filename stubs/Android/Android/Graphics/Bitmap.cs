// Stands in for Android.Graphics.Bitmap: a decoded image; the stand-in keeps only its source.
namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int resourceId)
        {
            ResourceId = resourceId;
        }

        internal int ResourceId { get; }
    }
}
