/*
 * Supplies a handler for HttpClientFactory's chain. It offers gzip and deflate on every request
 * and, when the answer uses one of them, swaps in content that unpacks the body as it is read.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Http
{
    /// <summary>
    /// Asks the server for gzip or deflate bodies and unpacks them, so callers read plain
    /// content.
    /// </summary>
    public class DecompressingDelegatingHandlerFactory : IDelegatingHandlerFactory
    {
        public DelegatingHandler Create()
        {
            return new DecompressingHandler();
        }

        private sealed class DecompressingHandler : DelegatingHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Added to each request, so the server may compress any answer.
                request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));

                var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                var content = response.Content;
                // The last listed encoding is the one applied last, so it is the one to undo; a
                // response without content gives null and passes on unchanged.
                var encoding = content?.Headers.ContentEncoding.LastOrDefault();
                if (encoding != "gzip" && encoding != "deflate")
                {
                    return response;
                }

                var packed = await content.ReadAsStreamAsync().ConfigureAwait(false);
                // The body is unpacked while the caller reads it, not buffered here.
                Stream unpacked = encoding == "gzip"
                    ? new GZipStream(packed, CompressionMode.Decompress)
                    : (Stream)new DeflateStream(packed, CompressionMode.Decompress);

                var plain = new StreamContent(unpacked);
                // Content-Encoding and Content-Length are dropped because they describe the packed
                // bytes, not the unpacked ones.
                foreach (var header in content.Headers.Where(h => h.Key != "Content-Encoding" && h.Key != "Content-Length"))
                {
                    plain.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }

                response.Content = plain;
                return response;
            }
        }
    }
}
