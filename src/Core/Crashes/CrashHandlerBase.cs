using System;
using System.IO;
using Monosyne.Storage;
using XLog;

namespace Core.Crashes
{
    /// <summary>
    /// What every platform's crash handler shares: the build's git info, and the kept reports of
    /// the current CrashCollector.
    /// </summary>
    public abstract class CrashHandlerBase
    {
        const string GitInfoAsset = "GitInfo.txt";

        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(CrashHandlerBase));

        /// <summary>
        /// The text of the GitInfo.txt asset the build writes; null when the build has none.
        /// </summary>
        protected static string GetGitInfo(IFileStorage assetsStorage)
        {
            try
            {
                using (var reader = new StreamReader(assetsStorage.OpenRead(GitInfoAsset)))
                    return reader.ReadToEnd().Trim();
            }
            catch (Exception e)
            {
                Log.Warn("No git info in the assets", e);
                return null;
            }
        }

        protected static void DeleteCrashesFromPreviousVersion()
        {
            CrashCollector.Current.DeleteReports();
        }

        protected static async void SendCrashes()
        {
            try
            {
                await CrashCollector.Current.SendReportsAsync();
            }
            catch (Exception e)
            {
                Log.Error("Failed to send crashes", e);
            }
        }

        protected static void OnCrashCollectorInternalExceptionOccured(Exception e)
        {
            Log.Error("Crash collector failed", e);
        }
    }
}
