// Stands in for Android.App.ActivityAttribute: an activity's entry in the app manifest.
using System;
using Android.Content.PM;

namespace Android.App
{
    /// <summary>
    /// Nothing here writes a manifest; the Xamarin.Android build turns these properties into one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool Exported { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }
}
