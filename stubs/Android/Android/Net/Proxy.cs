// Stands in for Android.Net.Proxy: the device's HTTP proxy, as the system properties tell it.
using Android.Content;

namespace Android.Net
{
    public static class Proxy
    {
        public static string GetHost(Context ctx) => Java.Lang.JavaSystem.GetProperty("http.proxyHost");

        public static int GetPort(Context ctx) => int.TryParse(Java.Lang.JavaSystem.GetProperty("http.proxyPort"), out var port) ? port : -1;
    }
}
