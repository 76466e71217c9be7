/*
 * Downloads every resource of one bundle that is not yet downloaded, in two passes that first
 * prepare and then fetch each file, and reports the outcome as a DownloadResult. Download looks
 * the bundle up in the repository, records a Job as the active download and runs DownloadBundle.
 * DownloadBundle builds each per-resource step from a storage-backed worker call plus wrappers for
 * low disk space, zip verification retries and lifecycle hooks. Cancel reaches a running download
 * only through the shared _activeJob field and its CancellationToken. Download catches
 * cancellations, internal timeouts and other exceptions and reports them through the virtual On...
 * hooks rather than rethrowing.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using XLog;
namespace RemoteResources
{
    public class RemoteResourceDownloader<TBundleId, TResource>
        where TBundleId : System.IEquatable<TBundleId>
        where TResource : IDownloadable, IDownloadable<TBundleId>, ICanClone<TResource>
    {
        /// <summary>
        /// Ties one bundle to its own CancellationTokenSource and records whether and how it was
        /// cancelled; Download reads IsForciblyCanceled from it when it builds a canceled result.
        /// </summary>
        public class Job
        {
            private readonly CancellationTokenSource _cts;
            public readonly RemoteResourceBundle<TBundleId, TResource> Bundle;
            /// <summary>
            /// Set only by Cancel; ActiveDownload and IsActiveDownload treat a canceled job as no
            /// active download even before Download's finally block clears the field.
            /// </summary>
            private bool _isCanceled;
            private bool _isForciblyCanceled;
            public Job(RemoteResourceBundle<TBundleId, TResource> bundle)
            {
                Bundle = bundle;
                _cts = new CancellationTokenSource();
            }
            public CancellationToken Token
            {
                get { return _cts.Token; }
            }
            public bool IsCanceled
            {
                get { return _isCanceled; }
            }
            public bool IsForciblyCanceled
            {
                get { return _isForciblyCanceled; }
                set { _isForciblyCanceled = value; }
            }
            public void Cancel(bool forciblyCancelled)
            {
                // Both flags are written before the token fires, so Download's cancel handler,
                // which runs after cancellation, already sees them.
                _isForciblyCanceled = forciblyCancelled;
                _isCanceled = true;
                // This is intentional. We want to cancel eventual HTTP requests gracefully so that we have time
                // to save progress.
                _cts.Cancel(false);
            }
        }
        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteResourceDownloader");
        /// <summary>
        /// The job currently downloading, or null; Download and Cancel write it without locks, so
        /// readers copy it to a local before testing it.
        /// </summary>
        private Job _activeJob;
        private readonly RemoteResourceDownloaderSettings _downloaderSettings;
        private readonly DownloadWorker _worker;
        private readonly RemoteResourceBundleRepository<TBundleId, TResource> _bundleRepository;
        private readonly IRemoteResourceStorage _storage;
        private readonly IRemoteResourceSettings<TBundleId, TResource> _settings;
        private readonly ProgressReporter<TBundleId> _progressReporter;
        private readonly IRemoteResourceVerifier _verifier;
        public RemoteResourceDownloader(
            RemoteResourceDownloaderSettings downloaderSettings,
            DownloadWorker worker,
            RemoteResourceBundleRepository<TBundleId, TResource> bundleRepository,
            IRemoteResourceStorage storage,
            IRemoteResourceSettings<TBundleId, TResource> settings,
            ProgressReporter<TBundleId> progressReporter,
            IRemoteResourceVerifier verifier)
        {
            _downloaderSettings = downloaderSettings;
            _worker = worker;
            _bundleRepository = bundleRepository;
            _settings = settings;
            _storage = storage;
            _progressReporter = progressReporter;
            _verifier = verifier;
        }
        public RemoteResourceBundle<TBundleId, TResource> ActiveDownload
        {
            get
            {
                // One read of the field keeps the null check and the Bundle read on the same job,
                // even if Cancel or Download replaces it in between.
                Job currentJob = _activeJob;
                return currentJob == null || currentJob.IsCanceled ? null : currentJob.Bundle;
            }
        }
        public bool IsActiveDownload(TBundleId bundleId)
        {
            Job currentJob = _activeJob;
            return currentJob != null && !currentJob.IsCanceled && currentJob.Bundle.Id.Equals(bundleId);
        }
        public async Task<DownloadResult> Download(TBundleId bundleId)
        {
            // An unknown bundleId makes Get return null, and the default OnBundleDownloadStarted
            // then throws on bundle.Id before the try block, so that exception reaches the caller.
            var bundle = _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId);
            OnBundleDownloadStarted(bundle);
            var job = new Job(bundle);
            // The token comes from this job, so the catch below tests this job's cancellation and
            // not that of a job started later.
            CancellationToken token = job.Token;

            try
            {
                // Set inside try so the finally always runs; if a second Download overwrites the
                // field, this job's CompareExchange leaves the newer job in place because it only
                // clears a matching reference.
                _activeJob = job;

                await DownloadBundle(bundle, token);

                OnBundleDownloadFinished(bundle);
            }
            catch (OperationCanceledException)
            {
                //This handler handles cancellation that could have happened internally.
                //So we only check if cancellation really occured and let it pass upwards
                if (token.IsCancellationRequested)
                {
                    Log.Info($"Bundle[Id = {bundleId}] download was cancelled");
                    OnBundleDownloadCanceled(bundle);
                    return new DownloadResult {IsSuccess = false, IsCanceled = true, IsForciblyCanceled = job.IsForciblyCanceled};
                }
                else
                {
                    // A cancellation exception while this job's token is not cancelled came from
                    // another source, so it is reported as a failure and not as a cancel.
                    var str = $"Bundle[Id = {bundleId}] download was canceled internally. Probably http timeout.";
                    Log.Warn(str);
                    var remoteResourceNetworkTimeoutException = new RemoteResourceException(str);
                    OnBundleDownloadFailed(bundle, remoteResourceNetworkTimeoutException);
                    return new DownloadResult {IsSuccess = false, Error = remoteResourceNetworkTimeoutException};
                }
            }
            catch (Exception e)
            {
                // Any other exception ends here as a failed result, including the low-disk-space
                // and retry-exhausted exceptions thrown by the wrappers.
                Log.Error($"Bundle[Id = {bundleId}] download failed", e);
                OnBundleDownloadFailed(bundle, e);
                return new DownloadResult {IsSuccess = false, Error = e};
            }
            finally
            {
                // Clears the active job on every exit path, if it is still this job, so ActiveDownload
                // and IsActiveDownload go false after success, failure or cancel.
                Interlocked.CompareExchange(ref _activeJob, null, job);
            }

            // Reached only when DownloadBundle returned normally; success is still computed from
            // each resource's IsDownloaded flag, and an empty bundle gives true because All over
            // no items is true.
            return new DownloadResult {IsSuccess = bundle.Resources.All(p => p.IsDownloaded)};
        }
        public void Pause()
        {
        }
        public void Resume()
        {
        }
        /// <summary>
        /// Does nothing when no job is active. Clearing the field before the token fires makes
        /// ActiveDownload report nothing at once, and Download's finally then finds null and leaves
        /// the field alone.
        /// </summary>
        public void Cancel(bool forciblyCancelled = false)
        {
            Job currentJob = _activeJob;
            if (currentJob == null)
            {
                return;
            }

            _activeJob = null;
            Log.Info($"Bundle[Id = {currentJob.Bundle.Id}] cancelling active job");
            currentJob.Cancel(forciblyCancelled);
        }
        
        /// <summary>
        /// Virtual hooks called by Download and ReportLifecycle; the defaults only log, and
        /// subclasses can override them to react to bundle and resource events.
        /// </summary>
        protected virtual void OnBundleDownloadStarted(RemoteResourceBundle<TBundleId, TResource> bundle)
        {
            Log.Trace($"Bundle[Id = {bundle.Id}] download started");
        }
        protected virtual void OnBundleDownloadFinished(RemoteResourceBundle<TBundleId, TResource> bundle)
        {
            Log.Trace($"Bundle[Id = {bundle.Id}] download finished");
        }
        protected virtual void OnBundleDownloadCanceled(RemoteResourceBundle<TBundleId, TResource> bundle)
        {
            Log.Trace($"Bundle[Id = {bundle.Id}] download canceled");
        }
        protected virtual void OnBundleDownloadFailed(RemoteResourceBundle<TBundleId, TResource> bundle, Exception e)
        {
            Log.Warn($"Bundle[Id = {bundle.Id}] download failed", e);
        }
        protected virtual void OnResourceDownloadStarted(TResource resource)
        {
            Log.Trace($"Bundle[Id = {resource.BundleId}] resource download started, Url = {resource.Url}");
        }
        protected virtual void OnResourceDownloadFinished(TResource resource)
        {
            Log.Trace($"Bundle[Id = {resource.BundleId}] resource download finished, Url = {resource.Url}");
        }
        protected virtual void OnResourceDownloadCanceled(TResource resource)
        {
            Log.Trace($"Bundle[Id = {resource.BundleId}] resource download canceled, Url = {resource.Url}");
        }
        protected virtual void OnResourceDownloadFailed(TResource resource, Exception e)
        {
            Log.Warn($"Bundle[Id = {resource.BundleId}] resource download failed, Url = {resource.Url}", e);
        }
        async Task DownloadBundle(RemoteResourceBundle<TBundleId, TResource> bundle, CancellationToken token)
        {
            // Every resource is prepared before any is fetched. The Where filter is evaluated
            // again for the second pass, so a resource that reports IsDownloaded after preparing
            // is skipped.
            _progressReporter.SetActiveProgress(bundle);
            //Prepare all downloads
            foreach (TResource remoteResource in bundle.Resources.Where(p => !p.IsDownloaded))
            {
                // Preparation uses only the low-disk-space wrapper, so a failed prepare gets no
                // retries or lifecycle hooks and ends the whole bundle download.
                await new AsyncFunc<TResource, CancellationToken>(remoteResource, token, PrepareItem)
                    .Wrap(HandleLowDiskSpace)
                    .Invoke();
            }
            //Download all remote resources
            foreach (TResource remoteResource in bundle.Resources.Where(p => !p.IsDownloaded))
            {
                await new AsyncFunc<TResource, CancellationToken>(remoteResource, token, DownloadItem)
                    .Wrap(HandleLowDiskSpace)
                    .Wrap(RetryIfZipInvalid)
                    .Wrap(ReportLifecycle)
                    .Invoke();
            }
        }
        async Task PrepareItem(TResource source, CancellationToken token)
        {
            // The stream is opened read-write on each call and disposed whether the worker
            // finishes or throws, so every call reopens the file.
            using (Stream targetStream = _storage.OpenReadWrite(source.FileName))
            {
                await _worker.PrepareItem(source, targetStream, token);
            }
        }
        async Task DownloadItem(TResource source, CancellationToken token)
        {
            using (Stream targetStream = _storage.OpenReadWrite(source.FileName))
            {
                await _worker.Download(source, targetStream, _progressReporter, token);
            }
        }
        /// <summary>
        /// Calls the started hook, then the finished, canceled or failed hook, and rethrows on
        /// every failure, so the hooks see the outcome without changing it.
        /// </summary>
        async Task ReportLifecycle(TResource remoteResource, CancellationToken token, Func<TResource, CancellationToken, Task> download)
        {
            OnResourceDownloadStarted(remoteResource);
            try
            {
                // An already cancelled token raises the canceled hook here without the download
                // ever starting.
                token.ThrowIfCancellationRequested();
                await download(remoteResource, token);
                OnResourceDownloadFinished(remoteResource);
            }
            catch (OperationCanceledException)
            {
                // Only this token's cancellation counts as a cancel; any other
                // OperationCanceledException is reported to the failed hook as a timeout.
                if (token.IsCancellationRequested)
                {
                    OnResourceDownloadCanceled(remoteResource);
                }
                else
                {
                    var exception =
                        new RemoteResourceException(
                            $"Bundle[Id = {remoteResource.BundleId}] Download was canceled internally. Probably http timeout.");
                    OnResourceDownloadFailed(remoteResource, exception);
                }
                // The original OperationCanceledException is rethrown, not the
                // RemoteResourceException built above, so Download can tell the two cases apart
                // again.
                throw;
            }
            catch (Exception ex)
            {
                OnResourceDownloadFailed(remoteResource, ex);
                throw;
            }
        }

        /// <summary>
        /// Runs the download and verifies the file up to NumberOfConsequentDownloadRetries times.
        /// The limit is checked after each attempt, so zero or less still allows one attempt.
        /// Example: with 3, attempts run with retryCount 0, 1 and 2, and the loop ends when
        /// ++retryCount reaches 3.
        /// </summary>
        async Task RetryIfZipInvalid(TResource remoteResource, CancellationToken token, Func<TResource, CancellationToken, Task> download)
        {
            try
            {
                int retryCount = 0;
                bool verified;
                do
                {
                    token.ThrowIfCancellationRequested();
                    await download(remoteResource, token);
                    // With ThrowOnResourceVerifyError true, the default, a failed verification
                    // throws out of the loop at once. Repeated attempts happen only when that
                    // setting is false or the resource does not report IsDownloaded.
                    verified = ValidateZip(remoteResource);
                    if (verified)
                    {
                        break;
                    }
                } while (++retryCount < _downloaderSettings.NumberOfConsequentDownloadRetries);
                if (!verified)
                {
                    throw new RemoteResourceException("Max download retry count exceeded.");
                }
                // The resource is passed to _settings.Update after success and after any non-IO
                // failure, so changes such as ValidateZip's Offset reset reach the settings; an
                // IOException passes through without an update.
                _settings.Update(remoteResource);
            }
            catch (IOException)
            {
                throw;
            }
            catch (Exception)
            {
                _settings.Update(remoteResource);
                throw;
            }
        }

        /// <summary>
        /// Turns an IOException into RemoteResourceLowDiskSpaceException, keeping the original as
        /// the inner exception, only when free space is below the resource's full Size; otherwise
        /// the IOException is rethrown unchanged. Example: Size 500 MB with 200 MB free gives the
        /// low-space exception even if most of the file is already on disk.
        /// </summary>
        async Task HandleLowDiskSpace(TResource remoteResource, CancellationToken token, Func<TResource, CancellationToken, Task> funcOfTask)
        {
            try
            {
                await funcOfTask(remoteResource, token);
            }
            catch (IOException e)
            {
                // Check resource fullsize exceeds now free disk space
                if (_storage.GetAvailableSpace() < remoteResource.Size)
                {
                    throw new RemoteResourceLowDiskSpaceException("There is not enough space on the disk.", e);
                }
                throw;
            }
        }
        /// <summary>
        /// A resource that does not report IsDownloaded counts as unverified and the verifier is
        /// not called. A failed verification sets Offset to 0 and deletes the file, so a later
        /// attempt has no partial file or offset to resume from; it then throws if
        /// ThrowOnResourceVerifyError is set.
        /// </summary>
        bool ValidateZip(TResource remoteResource)
        {
            bool verifyResult = false;
            if (remoteResource.IsDownloaded)
            {
                verifyResult = _verifier.Verify<TBundleId>(remoteResource, true);
                if (!verifyResult)
                {
                    remoteResource.Offset = 0;
                    _storage.DeleteFile(remoteResource.FileName);
                    if (_downloaderSettings.ThrowOnResourceVerifyError)
                    {
                        throw new RemoteResourceInvalidException(
                            $"Zip validation failed for '{remoteResource.FileName}'.");
                    }
                }
            }
            return verifyResult;
        }
    }
}
