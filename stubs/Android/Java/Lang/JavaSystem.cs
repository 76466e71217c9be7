// Stands in for Java.Lang.JavaSystem (java.lang.System): the system properties; the device's HTTP proxy is the
// http_proxy of this machine's environment.
using System;

namespace Java.Lang
{
    public static class JavaSystem
    {
        public static string GetProperty(string name)
        {
            var proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            if (string.IsNullOrEmpty(proxy) || !Uri.TryCreate(proxy.Contains("://") ? proxy : "http://" + proxy, UriKind.Absolute, out var uri))
                return null;
            switch (name)
            {
                case "http.proxyHost": return uri.Host;
                case "http.proxyPort": return uri.Port.ToString();
                default: return null;
            }
        }
    }
}
