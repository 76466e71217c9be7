// Stands in for Android.Widget.RemoteViews: a layout shown by another process, with the values set on its views.
using System.Collections.Generic;
using Android.Graphics;

namespace Android.Widget
{
    public class RemoteViews : Java.Lang.Object
    {
        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();

        public RemoteViews(string packageName, int layoutId)
        {
            Package = packageName;
            LayoutId = layoutId;
        }

        public string Package { get; }

        public int LayoutId { get; }

        public void SetImageViewBitmap(int viewId, Bitmap bitmap) => _values[viewId] = bitmap;

        public void SetTextViewText(int viewId, string text) => _values[viewId] = text;
    }
}
