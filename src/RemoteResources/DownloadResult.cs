/*
 * Outcome of a download, as plain mutable fields that callers set and read.
 */
using System;

namespace RemoteResources
{
    public class DownloadResult
    {
        public bool IsSuccess;
        public bool IsCanceled;
        public bool IsForciblyCanceled;
        public Exception Error;
    }
}
