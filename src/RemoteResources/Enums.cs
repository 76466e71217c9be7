namespace RemoteResources
{
    /// <summary>
    /// The numbers are explicit, and Undefined is the value of an unset field.
    /// </summary>
    public enum DownloadMode
    {
        Undefined = 0, // indicates no policy is in place
        Restricted = 1, // highest policy: any request from a user shall not initiate a further download process
        Limited = 2, // indicates a limited network connection: download files on-demand  
        Unlimited = 3, // unlimited scheduling
    }

    /// <summary>
    /// Undefined is 0, and the following values count up from 1 in declaration order.
    /// </summary>
    public enum ProgressState
    {
        Undefined = 0,
        Pending,
        Progress,
        Delayed,
        Done
    }

    /// <summary>
    /// The numbers are implicit, 0 to 3, so reordering the members changes their values.
    /// </summary>
    public enum ResourceSizeCheckPolicy
    {
        /// <summary>
        /// Expects the resource to have been downloaded already and the file to have a valid size.
        /// </summary>
        AlwaysUseLocalSize,
        /// <summary>
        /// Uses the expected local size if the file has already been downloaded. Otherwise, makes a simple dummy HEAD request to the remote host.
        /// </summary>
        TryLocalFallbackToHeadRequest,
        /// <summary>
        /// Always makes a dummy HEAD request to the remote host. Useful when local storage cannot be relied upon to include file size information.
        /// </summary>
        AlwaysMakeHeadRequest,
        /// <summary>
        /// Simply returns zero. Utilizes the expected behaviour of downloading a resource in full or none at all and relying on the integrity check outcome.
        /// </summary>
        None,
    }
}
