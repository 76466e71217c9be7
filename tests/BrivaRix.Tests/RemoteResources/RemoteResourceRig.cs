/*
 * Provides a rig for remote resource downloader tests. It combines a loopback HTTP server, a
 * temporary folder used as file storage, in-memory settings and a verifier that compares the
 * stored file with the known good bytes. The rig itself acts as storage and verifier, and
 * NewDownloader passes it in for both roles alongside the given repository. DamagedGets makes the
 * first GETs serve wrong bytes, and DiskFull and AvailableSpace stand for disk conditions, so a
 * test can force verification or write failures and watch the downloader react. Dispose stops the
 * server and removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using BrivaRix.Tests.OneConnect;
using global::RemoteResources;

namespace BrivaRix.Tests.RemoteResources
{
    /// <summary>
    /// A string-keyed resource whose URL and file name come straight from the constructor.
    /// </summary>
    public class TestResource : RemoteResource<string>, ICanClone<TestResource>
    {
        private readonly string _url;
        private readonly string _fileName;

        public TestResource(string bundleId, string url, string fileName)
        {
            BundleId = bundleId;
            _url = url;
            _fileName = fileName;
        }

        public override string Url => _url;
        public override string FileName => _fileName;
        /// <summary>
        /// Goes through the base Clone and casts back, so clones keep the test resource type.
        /// </summary>
        TestResource ICanClone<TestResource>.Clone() => (TestResource) Clone();
    }

    /// <summary>
    /// A loopback server serving /a.zip (the first GETs may serve damaged bytes), a folder
    /// storage, in-memory progress settings and a verifier comparing the file with the good bytes.
    /// </summary>
    public sealed class RemoteResourceRig : IDisposable, IRemoteResourceStorage, IRemoteResourceVerifier
    {
        /// <summary>
        /// 100,000 bytes counting up and wrapping at 256 through the byte cast: index 256 gives 0
        /// again.
        /// </summary>
        public readonly byte[] Good = Enumerable.Range(0, 100_000).Select(i => (byte) i).ToArray();
        /// <summary>
        /// Each rig creates its own temporary folder when it is built, so rigs never share files.
        /// </summary>
        public readonly string Dir = Directory.CreateTempSubdirectory().FullName;
        public readonly LoopbackServer Server;
        public readonly MemorySettings Settings = new MemorySettings();
        /// <summary>
        /// The number of first GETs that get zero bytes. It is 0 by default, so every GET serves
        /// the good bytes.
        /// </summary>
        public int DamagedGets;
        /// <summary>
        /// Counts GETs of the resource only; list requests return before reaching the counter.
        /// </summary>
        public int Gets;
        public long AvailableSpace = long.MaxValue;
        public bool DiskFull;

        public RemoteResourceRig()
        {
            Server = new LoopbackServer(c =>
            {
                // The list maps bundle b1 to /a.zip and is answered before any counting.
                if (c.Request.Url.AbsolutePath == "/list.json")
                {
                    LoopbackServer.Reply(c, 200, "{\"b1\":[\"/a.zip\"]}");
                    return;
                }
                // The counter only moves for GET, because && skips the increment otherwise. With
                // DamagedGets set to 2, the first two GETs are damaged and the third is good.
                if (c.Request.HttpMethod == "GET" && ++Gets <= DamagedGets)
                {
                    // Same length as the good bytes but all zeros, so a size check passes while
                    // Verify fails.
                    LoopbackServer.Reply(c, 200, new byte[Good.Length]);
                    return;
                }
                LoopbackServer.Reply(c, 200, Good);
            });
        }

        /// <summary>
        /// Points at /a.zip on this rig's server, stored under the file name a.zip in bundle b1.
        /// </summary>
        public TestResource NewResource() => new TestResource("b1", Server.Url + "/a.zip", "a.zip");

        public RemoteResourceBundle<string, TestResource> NewBundle()
        {
            var bundle = new RemoteResourceBundle<string, TestResource> {Id = "b1"};
            bundle.Resources.Add(NewResource());
            return bundle;
        }

        public RemoteResourceDownloader<string, TestResource> NewDownloader(RemoteResourceBundleRepository<string, TestResource> repository, RemoteResourceDownloaderSettings settings = null)
        {
            var worker = new DownloadWorker(() => new HttpClient(), new DownloadWorkerSettings(TimeSpan.FromSeconds(10), false, TimeSpan.Zero, false, false));
            // The rig is passed twice, once for its storage role and once as the verifier. A new
            // progress reporter and the shared memory settings are used.
            return new RemoteResourceDownloader<string, TestResource>(settings ?? new RemoteResourceDownloaderSettings(), worker, repository, this, Settings, new ProgressReporter<string>(), this);
        }

        /// <summary>
        /// Returns null when the file does not exist.
        /// </summary>
        public byte[] FileBytes(string name) => File.Exists(Path.Combine(Dir, name)) ? File.ReadAllBytes(Path.Combine(Dir, name)) : null;

        /// <summary>
        /// Compares the whole stored file with the good bytes; the thorough flag is ignored.
        /// </summary>
        public bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough) => Good.SequenceEqual(FileBytes(resource.FileName));

        public Stream OpenRead(string path) => File.OpenRead(Path.Combine(Dir, path));

        /// <summary>
        /// OpenOrCreate keeps any bytes already in the file. When DiskFull is set, a stream is
        /// returned whose writes throw.
        /// </summary>
        public Stream OpenReadWrite(string path) => DiskFull ? new FullDiskStream() : new FileStream(Path.Combine(Dir, path), FileMode.OpenOrCreate, FileAccess.ReadWrite);

        public void DeleteFile(string path) => File.Delete(Path.Combine(Dir, path));

        /// <summary>
        /// The length is cast to int.
        /// </summary>
        public int GetFileSize(string path) => (int) new FileInfo(Path.Combine(Dir, path)).Length;

        /// <summary>
        /// Unlimited by default; a test lowers it to stand for too little space.
        /// </summary>
        public long GetAvailableSpace() => AvailableSpace;

        /// <summary>
        /// The server is stopped before the folder holding its files is deleted.
        /// </summary>
        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Dir, true);
        }

        private sealed class FullDiskStream : MemoryStream
        {
            /// <summary>
            /// Throws the same IOException a full device would on every array write.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count) => throw new IOException("No space left on device");
        }

        /// <summary>
        /// Initialize does nothing, Load returns the default it is given and Save drops the value,
        /// so nothing is stored outside memory.
        /// </summary>
        public sealed class MemorySettings : RemoteResourceSettings<string, TestResource>, IRemoteResourceSettings<string, TestResource>
        {
            public void Initialize()
            {
            }

            protected override Dictionary<string, List<TestResource>> Load(Dictionary<string, List<TestResource>> defaultValue) => defaultValue;

            protected override void Save(Dictionary<string, List<TestResource>> value)
            {
            }
        }
    }
}
