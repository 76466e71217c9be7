/*
 * Declares the disposable entry point for managing remote resource bundles. Run receives the full
 * bundle array with pending and locked id sets, optionally asking to pre-download the next locked
 * bundle, and ProcessNewBundles and ProcessNewUnlockedBundles feed later additions in the same
 * shape. Per-bundle calls query download state and status, update, delete, prioritize or cancel,
 * and SwitchDownloadMode changes the policy at runtime.
 */
using System;
using System.Collections.Generic;

namespace RemoteResources
{
    public interface IRemoteResourceManager<TBundleId, TResource> : IDisposable
        where TBundleId : System.IEquatable<TBundleId>
        where TResource : IDownloadable<TBundleId>
    {
        void Run(RemoteResourceBundle<TBundleId, TResource>[] bundles, IEnumerable<TBundleId> pendingBundleIds, IEnumerable<TBundleId> lockedBundleIds, bool preDownloadNextLocked = false, TBundleId nextUnlockedBundleId = default(TBundleId));
        void ProcessNewBundles(RemoteResourceBundle<TBundleId, TResource>[] newBundles, IEnumerable<TBundleId> newPendingBundleIds, IEnumerable<TBundleId> newLockedBundleIds);
        void ProcessNewUnlockedBundles(IEnumerable<TBundleId> newLockedBundleIds, bool preDownloadNextLocked = false, TBundleId nextUnlockedBundleId = default(TBundleId));
        bool IsDownloaded(TBundleId bundleId);
        TBundleId[] GetAllBundeIds();
        RemoteResourceStatus GetStatus(TBundleId bundleId, bool withSize = false);
        bool Update(TBundleId bundleId);
        void Delete(TBundleId bundleId);
        void DownloadOrPrioritize(TBundleId bundleId, bool ensureAllowedInLimitedMode);
        void SwitchDownloadMode(DownloadMode downloadMode);
        void CancelDownload(TBundleId bundleId);
    }
}
