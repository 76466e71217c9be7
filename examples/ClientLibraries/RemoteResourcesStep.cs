// The example's third step: 035's RemoteResourceManager downloads a bundle that the server lists. The provider reads
// the server's bundle list (each bundle's version and files, each file with its SHA-256); the manager runs with the
// bundle pending and downloads it when asked, through the download queue, downloader and worker, into a folder that
// is the resources' storage; the verifier checks each stored file against its SHA-256. Progress is kept in memory and
// the folder is new, so nothing is stored before the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using RemoteResources;

namespace ClientLibraries
{
    public static class RemoteResourcesStep
    {
        public const string BundleId = "welcome";

        public static async Task<string> Run(Uri server)
        {
            var provider = new BundleList(new Uri(server, "remote-resources/bundles"));
            await provider.Initialize();
            var bundle = new RemoteResourceBundle<string, BundleFile> { Id = BundleId };
            bundle.Resources.AddRange(provider.GetRemoteResources(BundleId));
            if (bundle.Resources.Count == 0) throw new Exception($"the server lists no bundle {BundleId}");

            var folder = new ResourceFolder(Directory.CreateTempSubdirectory("brivarix-resources-").FullName);
            var progress = new ProgressInMemory();
            var reporter = new ProgressReporter<string>();
            var repository = new RemoteResourceBundleRepository<string, BundleFile>();
            var worker = new DownloadWorker(() => new HttpClient(), new DownloadWorkerSettings(TimeSpan.FromSeconds(10), false, TimeSpan.Zero, false, false));
            var downloader = new RemoteResourceDownloader<string, BundleFile>(new RemoteResourceDownloaderSettings(), worker, repository, folder, progress, reporter, folder);
            using (var thread = new ThreadWithContext())
            {
                var queue = new RemoteResourceDownloadQueue<string, BundleFile>(new RemoteResourceDownloadQueueSettings(), downloader, reporter, thread);
                var manager = new RemoteResourceManager<string, BundleFile>(new RemoteResourceManagerSettings(), new NothingStored(), new NothingStored(),
                    repository, queue, progress, folder, reporter);
                var done = new TaskCompletionSource<string>();
                queue.Downloaded += id => done.TrySetResult(id);
                queue.DownloadFailed += (id, error) => done.TrySetException(error);
                try
                {
                    manager.Run(new[] { bundle }, new[] { BundleId }, new string[0]);
                    manager.DownloadOrPrioritize(BundleId, false);
                    await done.Task;
                    var status = manager.GetStatus(BundleId, true);
                    if (!status.IsDownloaded) throw new Exception($"bundle {BundleId} is not downloaded after the download");
                    var files = bundle.Resources.Select(r => $"{r.FileName} ({r.Size} bytes, SHA-256 checked): {File.ReadAllText(folder.PathOf(r.FileName)).Trim()}");
                    return $"bundle {BundleId} version {bundle.Resources[0].Version}, {status.Size} bytes, stored in {folder.Root}: " + string.Join("; ", files);
                }
                finally
                {
                    manager.Dispose();
                }
            }
        }

        /// <summary>A file of a bundle, as the server's list gives it.</summary>
        public class BundleFile : RemoteResource<string>, ICanClone<BundleFile>
        {
            public BundleFile(string bundleId, string url, string fileName, string version, string sha256)
            {
                BundleId = bundleId;
                Url = url;
                FileName = fileName;
                Version = version;
                Sha256 = sha256;
            }

            public override string Url { get; }

            public override string FileName { get; }

            public string Version { get; }

            public string Sha256 { get; }

            BundleFile ICanClone<BundleFile>.Clone() => (BundleFile) Clone();
        }

        /// <summary>
        /// The server's bundle list: {"bundle": {"version": "...", "files": [{"path": "...", "sha256": "..."}]}}; a file's
        /// path is on the list's server and its name is the path's last part.
        /// </summary>
        private sealed class BundleList : RemoteResourceProvider<string, BundleFile>
        {
            private readonly Uri _list;

            public BundleList(Uri list) : base(() => new HttpClient(), json => Parse(list, json))
            {
                _list = list;
            }

            public override string RemoteResourcesUrl => _list.ToString();

            private static Dictionary<string, List<BundleFile>> Parse(Uri list, string json) =>
                JObject.Parse(json).Properties().ToDictionary(bundle => bundle.Name, bundle => bundle.Value["files"]
                    .Select(file => new BundleFile(bundle.Name, new Uri(list, (string) file["path"]).ToString(), ((string) file["path"]).Split('/').Last(),
                        (string) bundle.Value["version"], (string) file["sha256"]))
                    .ToList());
        }

        /// <summary>
        /// The resources' storage, a folder, and their verifier: a stored file is good when its SHA-256 is the listed one.
        /// </summary>
        private sealed class ResourceFolder : IRemoteResourceStorage, IRemoteResourceVerifier
        {
            public ResourceFolder(string root) => Root = root;

            public string Root { get; }

            public string PathOf(string fileName) => Path.Combine(Root, fileName);

            public Stream OpenRead(string path) => File.OpenRead(PathOf(path));

            public Stream OpenReadWrite(string path) => new FileStream(PathOf(path), FileMode.OpenOrCreate, FileAccess.ReadWrite);

            public void DeleteFile(string path) => File.Delete(PathOf(path));

            public int GetFileSize(string path) => (int) new FileInfo(PathOf(path)).Length;

            public long GetAvailableSpace() => new DriveInfo(Root).AvailableFreeSpace;

            public bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough)
            {
                using (var stored = OpenRead(resource.FileName))
                    return Convert.ToHexString(SHA256.HashData(stored)).Equals(((BundleFile) resource).Sha256, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>The download progress of the run, kept in memory.</summary>
        private sealed class ProgressInMemory : RemoteResourceSettings<string, BundleFile>, IRemoteResourceSettings<string, BundleFile>
        {
            public void Initialize()
            {
            }

            protected override Dictionary<string, List<BundleFile>> Load(Dictionary<string, List<BundleFile>> defaultValue) => defaultValue;

            protected override void Save(Dictionary<string, List<BundleFile>> value)
            {
            }
        }

        /// <summary>Nothing is stored before the run: a bundle starts with no stored progress and has no update.</summary>
        private sealed class NothingStored : IRemoteResourceBundleInitializer<string, BundleFile>, IRemoteResourceBundleUpdater<string, BundleFile>
        {
            public void InitializeBundle(RemoteResourceBundle<string, BundleFile> bundle)
            {
            }

            public bool HasUpdate(RemoteResourceBundle<string, BundleFile> bundle) => false;

            public void Update(RemoteResourceBundle<string, BundleFile> bundle)
            {
            }
        }
    }
}
