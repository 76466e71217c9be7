// Stands in for Android.Content.PM.ApplicationInfo: the installed app's package.
namespace Android.Content.PM
{
    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
    }
}
