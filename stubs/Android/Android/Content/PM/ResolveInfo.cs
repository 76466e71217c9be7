// Stands in for Android.Content.PM.ResolveInfo: the activity that takes an intent.
namespace Android.Content.PM
{
    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; internal set; }
    }
}
