using System;

namespace ZALVETIA.Common.Analytics
{
    /// <summary>
    /// Whether this launch runs a newer version than the last one did. A first launch has no
    /// previous version and is no update.
    /// </summary>
    public class VersionUpdateStatus
    {
        public VersionUpdateStatus(string previousVersion, string currentVersion)
        {
            IsVersionUpdated = !string.IsNullOrEmpty(previousVersion) && previousVersion != currentVersion;
        }

        public bool IsVersionUpdated { get; }

        public void ExecuteActionIfVersionWasUpdated(Action action)
        {
            if (IsVersionUpdated)
            {
                action();
            }
        }
    }
}
