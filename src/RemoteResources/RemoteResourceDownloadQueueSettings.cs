namespace RemoteResources
{
    /// <summary>
    /// Settings for <see cref="RemoteResourceDownloadQueue{TBundleId, TResource}"/>.
    /// </summary>
    public class RemoteResourceDownloadQueueSettings
    {
        /// <summary>
        /// If <c>true</c>, <see cref="DownloadMode.Limited"/> mode cancels only not allowed active download. Default value is <c>false</c>.
        /// </summary>
        public bool CancelActiveDownloadInLimitedMode;

        /// <summary>
        /// If <c>true</c>, <see cref="DownloadMode.Limited"/> mode cancels active download and removes it from allowed in this mode. Default value is <c>false</c>.
        /// </summary>
        public bool CancelActiveDownloadInLimitedModeCompat;

        /// <summary>
        /// If <c>true</c>, <see cref="DownloadMode.Limited"/> mode cancels downloads instead of delaying them. Default value is <c>true</c>.
        /// </summary>
        public bool CancelDownloadsInLimitedMode;

        /// <summary>
        /// If <c>true</c>, <see cref="DownloadMode.Restricted"/> mode cancels all downloads. Default value is <c>true</c>.
        /// </summary>
        public bool CancelDownloadsInRestrictedMode;

        /// <summary>
        /// If <c>true</c>, a download error removes the bundle from queue and reports it as failed. Default value is <c>true</c>.
        /// </summary>
        public bool FailDownloadOnError;
        /// <summary>
        /// Timeout for delay download tasks for <see cref="FailDownloadOnError"/> false.
        /// </summary>
        public int TimeoutAfterError;

        /// <summary>
        /// Initializes new instance of <see cref="RemoteResourceDownloadQueueSettings"/> class.
        /// </summary>
        public RemoteResourceDownloadQueueSettings()
        {
            // Both active download options are off by default, so switching to limited mode lets
            // the running download finish.
            CancelActiveDownloadInLimitedMode = false;

            CancelActiveDownloadInLimitedModeCompat = false;

            // With the defaults, bundles that limited or restricted mode would block are canceled
            // rather than delayed, and errors are reported as failures instead of retried.
            CancelDownloadsInLimitedMode = true;

            CancelDownloadsInRestrictedMode = true;

            FailDownloadOnError = true;
            TimeoutAfterError = _DefaultTimeoutAfterError;
        }

        /// <summary>
        /// In milliseconds, as passed to Task.Delay: 15 * 1000 gives a 15 second pause.
        /// </summary>
        private const int _DefaultTimeoutAfterError = 15 * 1000;
    }
}
