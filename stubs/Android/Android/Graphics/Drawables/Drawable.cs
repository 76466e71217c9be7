// Stands in for Android.Graphics.Drawables.Drawable: something that can be drawn.
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }
}
