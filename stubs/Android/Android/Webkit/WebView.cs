// Stands in for Android.Webkit.WebView on a device with no network: it keeps its settings and the address it was
// asked to load; no page loads, so it never navigates by itself. A test may follow a link (Navigate), which asks
// the web view client first, as a page's link does.
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : View
    {
        private WebViewClient _client = new WebViewClient();

        public WebView(Context context) : base(context)
        {
        }

        public static bool WebContentsDebuggingEnabled { get; private set; }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public static void SetWebContentsDebuggingEnabled(bool enabled) => WebContentsDebuggingEnabled = enabled;

        public void SetWebViewClient(WebViewClient client) => _client = client ?? new WebViewClient();

        public void LoadUrl(string url) => Url = url;

        /// <summary>A link followed on the page: the client may take it over, otherwise the view goes there.</summary>
        public void Navigate(string url)
        {
            if (!_client.ShouldOverrideUrlLoading(this, url))
            {
                Url = url;
            }
        }
    }
}
