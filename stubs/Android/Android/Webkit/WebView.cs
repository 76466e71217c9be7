// Stands in for Android.Webkit.WebView: it keeps its settings and loads the page at an address over HTTP in the
// background, as a web view does; each address the server sends it on to (a redirect) goes first to its web view
// client, which may take it over, else the view goes there. Nothing is drawn; a page that can't be had stays blank.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : View
    {
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

        private WebViewClient _client = new WebViewClient();

        public WebView(Context context) : base(context)
        {
        }

        public static bool WebContentsDebuggingEnabled { get; private set; }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public static void SetWebContentsDebuggingEnabled(bool enabled) => WebContentsDebuggingEnabled = enabled;

        public void SetWebViewClient(WebViewClient client) => _client = client ?? new WebViewClient();

        public void LoadUrl(string url)
        {
            Url = url;
            _ = Load(url);
        }

        private async Task Load(string url)
        {
            try
            {
                while (true)
                {
                    using (var response = await Http.GetAsync(url))
                    {
                        if (response.Headers.Location == null)
                            return;
                        url = new Uri(new Uri(url), response.Headers.Location).ToString();
                    }
                    if (_client.ShouldOverrideUrlLoading(this, url))
                        return;
                    Url = url;
                }
            }
            catch (HttpRequestException)
            {
            }
        }
    }
}
