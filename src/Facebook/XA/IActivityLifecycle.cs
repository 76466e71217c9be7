using System;
using Android.App;
using Android.Content;

namespace Facebook.XA
{
    /// <summary>
    /// The activity callbacks the Facebook dialogs need: activity results and resumes.
    /// </summary>
    public interface IActivityLifecycle
    {
        event Action Resumed;
        event Action<int, Result, Intent> Resulted;
    }
}
