// Stands in for Android.Views.View: a view that a dialog can show; nothing is drawn.
using Android.Content;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
        }
    }
}
