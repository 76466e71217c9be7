/*
 * Describes a bundle with a settable id, an overall progress value and its downloadable items.
 */
using System.Collections.Generic;

namespace RemoteResources
{
    public interface IDownloadableBundle<TBundleId>
    {
        TBundleId Id { get; set; }
        float Progress { get; }
        IEnumerable<IDownloadable<TBundleId>> Items { get; }
    }
}
