// Stands in for Android.Webkit.WebViewClient: by default the web view loads every address itself.
namespace Android.Webkit
{
    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }
}
