/*
 * Supplies the HTTP user agent by reading the default user-agent string of a temporary WebView
 * built on the stored context.
 */
namespace BrivaRix.Android.Common
{
    using System.Threading.Tasks;
    using global::Android.Content;
    using global::Android.Webkit;
    using Monosyne.Platform;
    using Slots.Common.Utils.Http;

    public class AndroidUserAgentProvider : UserAgentProvider
    {
        private readonly Context _context;

        public AndroidUserAgentProvider(Context context, IPlatform platform)
            : base(platform)
        {
            this._context = context;
        }

        protected override Task<string> GetUserAgentInternalAsync()
        {
            // The string is read before the using block disposes the WebView, and the task is
            // already completed when it is returned.
            using (var webview = new WebView(_context))
            {
                return Task.FromResult(webview.Settings.UserAgentString);
            }
        }
    }
}
