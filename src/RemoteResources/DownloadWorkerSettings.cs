/*
 * Fixed options for DownloadWorker, set once through the constructor. The size-check policy
 * defaults to AlwaysMakeHeadRequest when the caller does not give one.
 */
using System;

namespace RemoteResources
{
    public class DownloadWorkerSettings
    {
        /// <summary>
        /// Applied as HttpClient.Timeout to every client that CreateClient prepares.
        /// </summary>
        public readonly TimeSpan HttpTimeout;
        /// <summary>
        /// When true, ReadTimeout is applied in milliseconds to response streams that support
        /// timeouts; otherwise the stream's own timeout stays.
        /// </summary>
        public readonly bool SetReadTimeout;
        public readonly TimeSpan ReadTimeout;
        /// <summary>
        /// Chunked mode needs a non-zero Size by the time Download runs.
        /// </summary>
        public readonly bool ChunkedDownload;
        public readonly bool ForceCancelReadOnTokenCancel;
        public readonly ResourceSizeCheckPolicy SizeCheckPolicy;

        public DownloadWorkerSettings(
            TimeSpan httpTimeout, 
            bool setReadTimeout, 
            TimeSpan readTimeout, 
            bool chunkedDownload, 
            bool forceCancelReadOnTokenCancel, 
            ResourceSizeCheckPolicy sizeCheckPolicy = ResourceSizeCheckPolicy.AlwaysMakeHeadRequest)
        {
            HttpTimeout = httpTimeout;
            SetReadTimeout = setReadTimeout;
            ReadTimeout = readTimeout;
            ChunkedDownload = chunkedDownload;
            ForceCancelReadOnTokenCancel = forceCancelReadOnTokenCancel;
            SizeCheckPolicy = sizeCheckPolicy;
        }
    }
}
