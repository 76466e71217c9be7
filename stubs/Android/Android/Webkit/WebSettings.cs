// Stands in for Android.Webkit.WebSettings: the user agent of the device's web view.
using Android.OS;

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public string UserAgentString =>
            $"Mozilla/5.0 (Linux; Android {Build.VERSION.Release}; {Build.Model}) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Mobile Safari/537.36";
    }
}
