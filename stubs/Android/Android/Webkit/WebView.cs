// Stands in for Android.Webkit.WebView: only its settings are used, for the browser's user agent.
using Android.Content;

namespace Android.Webkit
{
    public class WebView : Java.Lang.Object
    {
        public WebView(Context context)
        {
        }

        public static bool WebContentsDebuggingEnabled { get; private set; }

        public WebSettings Settings { get; } = new WebSettings();

        public static void SetWebContentsDebuggingEnabled(bool enabled) => WebContentsDebuggingEnabled = enabled;
    }
}
