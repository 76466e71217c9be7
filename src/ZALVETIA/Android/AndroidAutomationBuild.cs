/*
 * Holds a helper that enables WebView remote debugging, and calls to it are compiled in only when
 * AUTOMATION_TESTS_BUILD is defined.
 */
using Android.OS;
using Android.Webkit;

namespace ZALVETIA.Android
{
    public class AndroidAutomationBuild
    {
        public static void Setup ()
        {

        }
        
        [System.Diagnostics.ConditionalAttribute("AUTOMATION_TESTS_BUILD")]
        private static void EnableWebContentsDebugging()
        {
            // SetWebContentsDebuggingEnabled exists only from API level 19 onward.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                WebView.SetWebContentsDebuggingEnabled(true);
        }
    }
}
