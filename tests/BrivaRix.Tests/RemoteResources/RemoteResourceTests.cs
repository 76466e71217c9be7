/*
 * Exercises the remote resource download stack against a local rig that serves files and keeps
 * settings. A bundle repository feeds a downloader, a queue drives that downloader on its own
 * thread, and a manager coordinates the queue with a progress reporter. The downloader tests go
 * through the Downloader helper, which installs a single bundle. The manager tests wire the queue
 * and manager by hand and wait on queue events through a TaskCompletionSource with a 20 second
 * limit, so a stalled download fails the test instead of hanging it. The last test checks that the
 * provider fetches its list only once and hands out independent copies.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using global::RemoteResources;
using Xunit;

namespace BrivaRix.Tests.RemoteResources
{
    public class RemoteResourceTests
    {
        /// <summary>
        /// Builds a downloader over a repository holding exactly one bundle: the one given, or a
        /// fresh rig bundle when bundle is null. A null settings value goes to rig.NewDownloader
        /// unchanged.
        /// </summary>
        private static RemoteResourceDownloader<string, TestResource> Downloader(RemoteResourceRig rig, RemoteResourceDownloaderSettings settings = null, RemoteResourceBundle<string, TestResource> bundle = null)
        {
            var repository = new RemoteResourceBundleRepository<string, TestResource>();
            repository.SetBundles(new[] {bundle ?? rig.NewBundle()});
            return rig.NewDownloader(repository, settings);
        }

        [Fact]
        public async Task TheManagerDownloadsAPendingBundleAndReportsItsStatus()
        {
            using (var rig = new RemoteResourceRig())
            using (var thread = new ThreadWithContext())
            {
                var repository = new RemoteResourceBundleRepository<string, TestResource>();
                var reporter = new ProgressReporter<string>();
                // The queue's downloader and the manager share one repository and one reporter.
                // The manager is also given rig.Settings, and the last assertion reads the stored
                // offset back from that same object.
                var queue = new RemoteResourceDownloadQueue<string, TestResource>(new RemoteResourceDownloadQueueSettings(), rig.NewDownloader(repository), reporter, thread);
                var downloaded = new TaskCompletionSource<string>();
                var manager = new RemoteResourceManager<string, TestResource>(new RemoteResourceManagerSettings(), new NoInitializer(), new NoUpdater(),
                    repository, queue, rig.Settings, rig, reporter);
                // The handler is attached before Run and DownloadOrPrioritize, so a completion
                // raised on the queue thread cannot be missed. TrySetResult ignores any later
                // event.
                queue.Downloaded += id => downloaded.TrySetResult(id);

                // With "b1" in Run's second array and nothing in the third, the bundle is expected
                // to be pending right away, before anything is queued.
                manager.Run(new[] {rig.NewBundle()}, new[] {"b1"}, new string[0]);
                Assert.True(manager.GetStatus("b1").IsPending);

                // The request returns at once. The Downloaded event completes the source, and the
                // await resumes the test once the queue thread has finished.
                manager.DownloadOrPrioritize("b1", false);
                Assert.Equal("b1", await downloaded.Task.WaitAsync(System.TimeSpan.FromSeconds(20)));

                var status = manager.GetStatus("b1", true);
                Assert.True(status.IsDownloaded);
                Assert.False(status.IsPending || status.IsInQueue);
                // The reported size, the bytes on disk and the stored offset must all equal the
                // good file's length. An offset equal to the size marks the resource as fully
                // written.
                Assert.Equal(rig.Good.Length, status.Size);
                Assert.Equal(rig.Good, rig.FileBytes("a.zip"));
                Assert.Equal(rig.Good.Length, rig.Settings.Get("b1").Single().Offset);
                // The manager is not in a using block, so it is disposed here, before the thread
                // and rig disposals at the end of the using blocks.
                manager.Dispose();
            }
        }

        [Fact]
        public async Task ABundleUnlockedInUnlimitedModeIsDownloaded()
        {
            using (var rig = new RemoteResourceRig())
            using (var thread = new ThreadWithContext())
            {
                var repository = new RemoteResourceBundleRepository<string, TestResource>();
                var reporter = new ProgressReporter<string>();
                var queue = new RemoteResourceDownloadQueue<string, TestResource>(new RemoteResourceDownloadQueueSettings(), rig.NewDownloader(repository), reporter, thread);
                var done = new TaskCompletionSource<string>();
                var manager = new RemoteResourceManager<string, TestResource>(new RemoteResourceManagerSettings(), new NoInitializer(), new NoUpdater(),
                    repository, queue, rig.Settings, rig, reporter);
                // Both outcomes complete the same source with a tagged string, so a cancellation
                // fails the equality assertion with a readable value instead of running into the
                // timeout.
                queue.Downloaded += id => done.TrySetResult("downloaded " + id);
                queue.DownloadCanceled += id => done.TrySetResult("canceled " + id);

                // Here "b1" goes in Run's third array and no download is requested directly. The
                // test expects ProcessNewUnlockedBundles to queue it even with an empty list of
                // new bundles.
                manager.Run(new[] {rig.NewBundle()}, new string[0], new[] {"b1"});
                manager.ProcessNewUnlockedBundles(new string[0], false);

                Assert.Equal("downloaded b1", await done.Task.WaitAsync(System.TimeSpan.FromSeconds(20)));
                Assert.Equal(rig.Good, rig.FileBytes("a.zip"));
                manager.Dispose();
            }
        }

        [Fact]
        public async Task ADamagedDownloadIsFetchedAgain()
        {
            // DamagedGets is 2 and three retries are allowed. The expected outcome is success with
            // rig.Gets at 3: two rejected fetches and a good third one.
            using (var rig = new RemoteResourceRig {DamagedGets = 2})
            {
                // With ThrowOnResourceVerifyError false, a failed verification must lead to
                // another fetch for the retry count to matter.
                var settings = new RemoteResourceDownloaderSettings {ThrowOnResourceVerifyError = false, NumberOfConsequentDownloadRetries = 3};

                var result = await Downloader(rig, settings).Download("b1");

                Assert.True(result.IsSuccess);
                Assert.Equal(3, rig.Gets);
                Assert.Equal(rig.Good, rig.FileBytes("a.zip"));
            }
        }

        [Fact]
        public async Task AResumedDownloadAnsweredWithTheWholeFileIsWrittenFromTheStart()
        {
            using (var rig = new RemoteResourceRig())
            {
                // Stored progress of an interrupted download; the rig's server ignores Range and
                // answers 200 with the whole file.
                var bundle = rig.NewBundle();
                // Size is the full length, and Offset 40,000 matches the 40,000-byte prefix
                // written below, so the downloader sees a consistent partial file to resume.
                bundle.Resources[0].Size = rig.Good.Length;
                bundle.Resources[0].Offset = 40_000;
                File.WriteAllBytes(Path.Combine(rig.Dir, "a.zip"), rig.Good.Take(40_000).ToArray());

                // The file must end up exactly equal to the good bytes, not the 40,000-byte prefix
                // followed by the whole file. So a full answer to a resume has to be written from
                // position zero.
                var result = await Downloader(rig, bundle: bundle).Download("b1");

                Assert.Null(result.Error);
                Assert.True(result.IsSuccess);
                Assert.Equal(rig.Good, rig.FileBytes("a.zip"));
            }
        }

        [Fact]
        public async Task AnInvalidResourceFailsAndIsDeleted()
        {
            // With the default settings, one damaged fetch is expected to end the download with
            // RemoteResourceInvalidException, and FileBytes returning null shows the partial file
            // was removed.
            using (var rig = new RemoteResourceRig {DamagedGets = 1})
            {
                var result = await Downloader(rig).Download("b1");

                Assert.False(result.IsSuccess);
                Assert.IsType<RemoteResourceInvalidException>(result.Error);
                Assert.Null(rig.FileBytes("a.zip"));
            }
        }

        [Fact]
        public async Task AWriteErrorWithTooLittleSpaceIsALowDiskError()
        {
            // Writes fail, and only 10 bytes are reported free, far below the resource size. So
            // the failure is expected to be classified as low disk space rather than passed on as
            // a plain write error.
            using (var rig = new RemoteResourceRig {DiskFull = true, AvailableSpace = 10})
            {
                var result = await Downloader(rig).Download("b1");

                Assert.IsType<RemoteResourceLowDiskSpaceException>(result.Error);
            }
        }

        [Fact]
        public async Task TheProviderFetchesTheListOnceAndHandsOutCopies()
        {
            using (var rig = new RemoteResourceRig())
            {
                var provider = new ListProvider(rig);

                // The second Initialize must not fetch again: the request log below holds a single
                // GET.
                await provider.Initialize();
                await provider.Initialize();
                var first = provider.GetRemoteResources("b1").Single();
                // Changing the returned resource must not reach the provider's list: a later call
                // still reports Offset 0. A key missing from the list gives an empty result rather
                // than null or an exception.
                first.Offset = 5;

                Assert.Equal(new[] {"GET /list.json"}, rig.Server.Requests);
                Assert.Equal(0, provider.GetRemoteResources("b1").Single().Offset);
                Assert.Empty(provider.GetRemoteResources("b2"));
            }
        }

        private sealed class ListProvider : RemoteResourceProvider<string, TestResource>
        {
            private readonly RemoteResourceRig _rig;

            /// <summary>
            /// Parses a JSON object that maps keys to arrays of paths. For each path it builds a
            /// TestResource from the key, the server URL plus the path, and the path without its
            /// first character. For example, "/a.zip" gives rig.Server.Url + "/a.zip" and "a.zip".
            /// </summary>
            public ListProvider(RemoteResourceRig rig) : base(() => new HttpClient(), json =>
                Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string[]>>(json)
                    .ToDictionary(p => p.Key, p => p.Value.Select(u => new TestResource(p.Key, rig.Server.Url + u, u.Substring(1))).ToList()))
            {
                _rig = rig;
            }

            public override string RemoteResourcesUrl => _rig.Server.Url + "/list.json";
        }

        /// <summary>
        /// Leaves every bundle as it is.
        /// </summary>
        private sealed class NoInitializer : IRemoteResourceBundleInitializer<string, TestResource>
        {
            public void InitializeBundle(RemoteResourceBundle<string, TestResource> bundle)
            {
            }
        }

        /// <summary>
        /// Reports no update for any bundle, so the manager never calls Update.
        /// </summary>
        private sealed class NoUpdater : IRemoteResourceBundleUpdater<string, TestResource>
        {
            public bool HasUpdate(RemoteResourceBundle<string, TestResource> bundle) => false;

            public void Update(RemoteResourceBundle<string, TestResource> bundle)
            {
            }
        }
    }
}
