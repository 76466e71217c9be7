namespace ZALVETIA.Common.API.Progress
{
    /// <summary>
    /// The download stage a lobby icon's progress bar is drawn for. No caller names a stage yet.
    /// </summary>
    public enum DownloadingState
    {
    }
}
