/*
 * Finds the system HTTP proxy on Android. On API levels above 14 it reads the http.proxyHost and
 * http.proxyPort Java system properties, and on older levels it uses the Proxy host and port for
 * the stored context. The destination URI is never consulted. When no usable proxy is found it
 * returns default(ProxyInfo).
 */
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Java.Lang;
using Uri = System.Uri;

namespace WebSockets
{
    public class HttpProxyProvider : IHttpProxyProvider
    {
        /// <summary>
        /// Static readonly, so the platform check is evaluated once per process rather than on
        /// every lookup.
        /// </summary>
        private static readonly bool IsIcsOrLater = (int)Build.VERSION.SdkInt > 14;

        private readonly Context _context;

        public HttpProxyProvider(Context context)
        {
            _context = context;
        }

        public ProxyInfo GetProxyInfo(Uri destination)
        {
            if (IsIcsOrLater)
            {
                string host = JavaSystem.GetProperty("http.proxyHost");
                // A missing or empty host and a port that does not parse both fall through to the
                // default result. For example, host "proxy" with port "abc" gives no proxy.
                if (host != null && !string.Equals(host, string.Empty) &&
                    int.TryParse(JavaSystem.GetProperty("http.proxyPort"), NumberStyles.Integer,
                        CultureInfo.InvariantCulture, out int port))
                {
                    return new ProxyInfo(host, port);
                }
            }
            else
            {
                string host = Proxy.GetHost(_context);
                if (host != null && !string.Equals(host, string.Empty))
                {
                    // On the older path the port is used as returned, with no parsing or check.
                    int port = Proxy.GetPort(_context);
                    return new ProxyInfo(host, port);
                }
            }

            return default(ProxyInfo);
        }
    }
}
