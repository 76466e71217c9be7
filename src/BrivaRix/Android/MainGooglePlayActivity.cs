/*
 * Declares the launcher activity for the Google Play build and plugs in its Google-specific
 * bootstrappers. The attributes make it the landscape, single-top main entry. It handles
 * orientation, screen-size and keyboard changes itself rather than being recreated. It also
 * accepts view intents for http and https links under the apps.facebook.com lantavex path and for
 * the brivarix scheme. The two factory overrides replace the base class's bootstrapper types, and
 * the main one is built from the inherited early bootstrapper.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using ZALVETIA.Android;
using Monosyne.Platform.Android;

namespace BrivaRix.Android
{
    [Activity (
        Label = "BrivaRix",
        Theme = "@style/Theme.Splash",
        MainLauncher = true,
        Name = "com.telrania.lantavexcasino.BrivaRix",
        LaunchMode = LaunchMode.SingleTop,
        ScreenOrientation = ScreenOrientation.Landscape,
        ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden)
        )]
    [IntentFilter (new [] {Intent.ActionView},
        DataScheme = "http",
        DataHost = "apps.facebook.com",
        DataPathPrefix = "lantavex",
        Categories = new[] {Intent.CategoryDefault, Intent.CategoryBrowsable}
        )]
    [IntentFilter (new [] {Intent.ActionView},
        DataScheme = "https",
        DataHost = "apps.facebook.com",
        DataPathPrefix = "lantavex",
        Categories = new[] {Intent.CategoryDefault, Intent.CategoryBrowsable}
        )]
    [IntentFilter (new [] {Intent.ActionView},
        DataScheme = "brivarix",
        Categories = new[] {Intent.CategoryDefault, Intent.CategoryBrowsable}
        )]
    public class MainGooglePlayActivity : MainActivity
    {
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            // AndroidAutomationBuild.Setup has an empty body, so this call has no effect.
            AndroidAutomationBuild.Setup();
        }

        protected override AndroidBootstrapper CreateBootstrapper()
        {
            // This reads the inherited _earlyBootstrapper field, so that field must already be set
            // when this factory runs.
            return new AndroidGoogleBootstrapper(this, _earlyBootstrapper);
        }

        protected override ZALVETIA.Common.Bootstrapper.EarlyBootstrapper CreateEarlyBootstrapper()
        {
            return new AndroidEarlyBootstrapper(this);
        }
    }
}
