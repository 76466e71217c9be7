/*
 * Checks that a client from HttpClientFactory unpacks a gzip response and that a second GET for
 * the same address is answered from the disk cache. A fake handler counts the requests and records
 * the Accept-Encoding header. Two clients, each with its own CachingHandler, share one
 * CacheManager, so the cache must live in the manager, not the handler.
 */
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Core.Cache;
using Core.Http;
using Xunit;

namespace BrivaRix.Tests.Zalvetia
{
    public class CoreHttpTests
    {
        [Fact]
        public async Task AGzippedBodyIsUnpackedAndTheSecondGetIsAnsweredFromTheCache()
        {
            var server = new GzipServer();
            var factory = new HttpClientFactory(server, new IDelegatingHandlerFactory[] { new DecompressingDelegatingHandlerFactory() });
            // A new temporary directory guarantees the first GET finds nothing cached.
            var cache = new CacheManager(Directory.CreateTempSubdirectory().FullName);

            var first = await factory.Create(new CachingHandler(cache)).GetStringAsync("http://127.0.0.1/icon");
            var second = await factory.Create(new CachingHandler(cache)).GetStringAsync("http://127.0.0.1/icon");

            Assert.Equal("icon bytes", first);
            Assert.Equal("icon bytes", second);
            // One request across both clients shows the second GET never reached the handler.
            Assert.Equal(1, server.Requests);
            Assert.Contains("gzip", server.AcceptEncoding);
        }

        /// <summary>
        /// Acts as both the factory and the handler, returning itself, so every client built by the
        /// factory reaches this one instance and the counters cover both GETs.
        /// </summary>
        private sealed class GzipServer : HttpMessageHandler, IHttpMessageHandlerFactory
        {
            public int Requests;
            public string AcceptEncoding;

            public HttpMessageHandler Create() => this;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Requests++;
                AcceptEncoding = request.Headers.AcceptEncoding.ToString();
                var packed = new MemoryStream();
                // leaveOpen keeps the memory stream readable after the gzip stream closes; closing
                // it first writes the gzip trailer, so ToArray sees a complete body.
                using (var gzip = new GZipStream(packed, CompressionMode.Compress, true))
                {
                    gzip.Write(Encoding.UTF8.GetBytes("icon bytes"));
                }

                var content = new ByteArrayContent(packed.ToArray());
                // The Content-Encoding header is what tells the decompressing handler to unpack
                // the body.
                content.Headers.ContentEncoding.Add("gzip");
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = content });
            }
        }
    }
}
