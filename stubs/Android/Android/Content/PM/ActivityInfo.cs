// Stands in for Android.Content.PM.ActivityInfo: an activity of a package.
namespace Android.Content.PM
{
    public class ActivityInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }

        public string Name { get; internal set; }
    }
}
