/*
 * Downloads one remote resource into a caller-owned stream and keeps the resource's Offset equal
 * to the number of bytes written. PrepareItem is meant to run first and fixes the resource Size
 * according to SizeCheckPolicy, using a HEAD request where the policy asks for one. Download then
 * trims the stream to a resumable offset and fetches the rest, either in ranged chunks or in one
 * GET. Every HTTP call takes a client from the injected factory through CreateClient and disposes
 * it afterwards.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace RemoteResources
{
    public class DownloadWorker
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(DownloadWorker));
        /// <summary>
        /// Size of every read/write block, and also the block size FindValidOffset uses to check a
        /// partial file.
        /// </summary>
        private const int BufferSize = 1024 * 64;
        /// <summary>
        /// Width of one ranged request in chunked mode. The range end is inclusive, so a request
        /// covers up to ChunkSize + 1 bytes.
        /// </summary>
        private const int ChunkSize = 1024 * 1024;

        /// <summary>
        /// Called once per request, and the client it returns is disposed when that request ends,
        /// so it must not hand out a client that is still needed elsewhere.
        /// </summary>
        private readonly Func<HttpClient> _getClient;
        private readonly DownloadWorkerSettings _settings;

        public DownloadWorker(Func<HttpClient> getClient, DownloadWorkerSettings settings)
        {
            _getClient = getClient;
            _settings = settings;
        }

        /// <summary>
        /// Settles source.Size before Download runs. A policy without a case here, such as None,
        /// leaves Size untouched.
        /// </summary>
        public async Task PrepareItem(IDownloadable source, Stream targetStream, CancellationToken token)
        {
            switch (_settings.SizeCheckPolicy)
            {
                case ResourceSizeCheckPolicy.AlwaysMakeHeadRequest:
                {
                    var size = await GetSizeUsingHeadRequest(source.Url, token);
                    UpdateSourceWithSize(source, size, targetStream);
                    break;
                }
                // A HEAD request is made only when no size is known locally; a known size is
                // trusted as it is.
                case ResourceSizeCheckPolicy.TryLocalFallbackToHeadRequest:
                {
                    if (source.Size == 0)
                    {
                        var size = await GetSizeUsingHeadRequest(source.Url, token);
                        UpdateSourceWithSize(source, size, targetStream);
                    }

                    break;
                }
                case ResourceSizeCheckPolicy.AlwaysUseLocalSize:
                {
                    // Chunked downloads and the offset checks depend on Size, so a zero size is
                    // refused here instead of failing later.
                    if (source.Size == 0)
                    {
                        throw new RemoteResourceException(
                            "Resource has zero size while setting 'SizeCheckPolicy' is set to AlwaysUseLocalSize. Either resource size should defined or policy should be less strict");
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// SetOffset has to run first, because both download paths start from source.Offset and
        /// write at the stream's current position.
        /// </summary>
        public async Task Download(IDownloadable source, Stream targetStream, IProgressReporter progressReporter, CancellationToken token)
        {
            await SetOffset(source, targetStream, progressReporter, token);
            if (_settings.ChunkedDownload)
            {
                // Chunk bounds are computed from Size, so a zero Size would make the chunk loop do
                // nothing at all.
                if(source.Size == 0)
                    throw new RemoteResourceException("Resource has zero size while setting 'ChunkedDownload' is set to true. Either resource size should be defined or chunked download should not be used");
                await DownloadWithChunks(source, targetStream, progressReporter, token);
            }
            else
            {
                await DownloadInOneRequest(source, targetStream, progressReporter, token);
            }
        }

        /// <summary>
        /// Requests consecutive ranges until Offset reaches Size. ReadContentAsync advances Offset,
        /// which moves the loop forward. Example with Size 2,500,000 and Offset 0: the ranges are
        /// 0–1,048,576, then 1,048,577–2,097,153, then 2,097,154–2,499,999, because the last end is
        /// clamped to Size − 1.
        /// </summary>
        public async Task DownloadWithChunks(IDownloadable source, Stream targetStream, IProgressReporter progressReporter, CancellationToken token)
        {
            var buffer = new byte[BufferSize];
            while (source.Offset < source.Size)
            {
                var chunkStart = source.Offset;
                var chunkEnd = chunkStart + ChunkSize;
                if (chunkEnd >= source.Size)
                    chunkEnd = source.Size - 1;

                // One buffer is shared by all chunks so that no new 64 KiB array is allocated per
                // request.
                await DownloadChunk(source, targetStream, progressReporter, chunkStart, chunkEnd, buffer, token);
            }
        }

        private async Task DownloadChunk(IDownloadable source, Stream targetStream, IProgressReporter progressReporter, long startOffset, long endOffset, byte[] buffer, CancellationToken token)
        {
            using (var request = new HttpRequestMessage
            {
                Method = HttpMethod.Get,
                RequestUri = new Uri(source.Url)
            })
            {
                // The HTTP Range end is inclusive, which is why the check below compares it with
                // Offset − 1.
                request.Headers.Range = new RangeHeaderValue(startOffset, endOffset);
                using (var client = CreateClient())
                using (var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    token.ThrowIfCancellationRequested();
                    // A non-success status throws here, before any byte is written to the stream.
                    response.EnsureSuccessStatusCode();

                    // A server that ignores Range sends the whole file, which is then written from
                    // the start.
                    if (startOffset != 0 && response.StatusCode != HttpStatusCode.PartialContent)
                    {
                        source.Offset = 0;
                        targetStream.SetLength(0);
                        targetStream.Seek(0, SeekOrigin.Begin);
                        // The restarted transfer must now cover the whole resource, so the
                        // expected last byte becomes Size − 1.
                        endOffset = source.Size - 1;
                    }

                    await ReadContentAsync(source, response.Content, targetStream, progressReporter, buffer, token);
                    // After a full read, Offset is one past the last byte received. A short or
                    // long body from the server throws, and the bytes that were written and
                    // counted stay in place.
                    if (source.Offset - 1 != endOffset)
                    {
                        throw new RemoteResourceInvalidException("End offset mismatch");
                    }
                }
            }
        }

        /// <summary>
        /// Sends one GET, resuming with an open-ended range when Offset is not zero. It learns Size
        /// from Content-Length when none is set, then checks the final Offset against Size unless
        /// the policy is None.
        /// </summary>
        private async Task DownloadInOneRequest(IDownloadable source, Stream targetStream, IProgressReporter progressReporter, CancellationToken token)
        {
            var buffer = new byte[BufferSize];
            var uri = new Uri(source.Url);

            using (var client = CreateClient())
            using (var request = new HttpRequestMessage()
            {
                Method = HttpMethod.Get,
                RequestUri = uri,
            })
            {
                if (source.Offset != 0)
                {
                    // The open-ended form "bytes=Offset-" asks for everything from the resume
                    // point onward.
                    request.Headers.Range = new RangeHeaderValue(source.Offset, null);
                }

                using (var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    token.ThrowIfCancellationRequested();
                    response.EnsureSuccessStatusCode();

                    // As in DownloadChunk, a full 200 response to a ranged request means the
                    // stream is truncated and written again from byte 0.
                    if (source.Offset != 0 && response.StatusCode != HttpStatusCode.PartialContent)
                    {
                        source.Offset = 0;
                        targetStream.SetLength(0);
                        targetStream.Seek(0, SeekOrigin.Begin);
                    }

                    // Size can only be zero here when SetOffset has clamped Offset to 0, so no
                    // Range header was sent and Content-Length is the full length. When that
                    // header is absent, Size stays 0.
                    if (source.Size == 0)
                    {
                        source.Size = (int)response.Content.Headers.ContentLength.GetValueOrDefault();
                    }

                    await ReadContentAsync(source, response.Content, targetStream, progressReporter, buffer, token);
                    // With policy None no size was fixed beforehand, so the number of bytes
                    // received becomes the Size.
                    if (_settings.SizeCheckPolicy == ResourceSizeCheckPolicy.None)
                    {
                        source.Size = source.Offset;
                    }
                    else if (source.Offset != source.Size)
                    {
                        throw new RemoteResourceInvalidException("End offset mismatch");
                    }
                }
            }
        }

        /// <summary>
        /// Copies the response body into the target stream block by block. Each block is written
        /// and flushed before Offset grows by its length and progress is reported, so Offset counts
        /// only bytes that have been passed to the stream.
        /// </summary>
        private async Task ReadContentAsync(IDownloadable source, HttpContent content, Stream targetStream, IProgressReporter progressReporter, byte[] buffer, CancellationToken token)
        {
            using (var responseStream = await content.ReadAsStreamAsync().WithCancellationIf(token, _settings.ForceCancelReadOnTokenCancel))
            {
                token.ThrowIfCancellationRequested();

                // The read timeout is given in milliseconds. Streams that do not support timeouts
                // are only logged, and the download goes on without one.
                if (_settings.SetReadTimeout)
                {
                    if (responseStream.CanTimeout)
                        responseStream.ReadTimeout = (int)_settings.ReadTimeout.TotalMilliseconds;
                    else
                        Log.Debug("Response stream CanTimeout == false", null);
                }

                int count;
                // The loop ends when a read returns 0, which marks the end of the body.
                while ((count = await responseStream.ReadAsync(buffer, 0, BufferSize, token).WithCancellationIf(token,_settings.ForceCancelReadOnTokenCancel)) > 0)
                {
                    token.ThrowIfCancellationRequested();

                    await targetStream.WriteAsync(buffer, 0, count, token);

                    token.ThrowIfCancellationRequested();
                    targetStream.Flush();

                    source.Offset += count;
                    progressReporter?.Report();
                }
            }
        }

        /// <summary>
        /// Takes a size learned by HEAD. When no size was known, Offset is reset and the stream is
        /// kept, so SetOffset can still find a resumable point in it. When the known size differs,
        /// Offset is reset and the stream is emptied, because the old bytes belong to different
        /// content. When the sizes match, nothing changes and the download resumes.
        /// </summary>
        private static void UpdateSourceWithSize(IDownloadable source, int size, Stream targetStream)
        {
            if (source.Size == 0)
            {
                source.Size = size;
                source.Offset = 0;
            }
            else if (source.Size != size)
            {
                source.Size = size;
                source.Offset = 0;
                if(targetStream.Length > 0)
                    targetStream.SetLength(0);
            }
        }

        /// <summary>
        /// Fixes Offset and moves the stream to it. Anything past Offset is cut off, so later
        /// writes append cleanly.
        /// </summary>
        private async Task SetOffset(IDownloadable source, Stream targetStream, IProgressReporter progressReporter, CancellationToken token)
        {
            // With no saved Offset but data already in the stream, the existing bytes are checked
            // against the server and not trusted blindly.
            if (source.Offset == 0 && targetStream.Length > 0)
            {
                source.Offset = await FindValidOffset(source.Url, targetStream, token);
            }
            // Offset is capped at Size. When Size is 0 this always gives Offset 0, and the
            // download starts over.
            if (source.Offset > source.Size)
            {
                source.Offset = source.Size;
            }
            if (source.Offset > 0)
            {
                progressReporter?.Report();
            }

            // Truncating to Offset drops any partial tail left behind by an interrupted write.
            targetStream.SetLength(source.Offset);
            targetStream.Seek(source.Offset, SeekOrigin.Begin);
        }

        /// <summary>
        /// Returns the largest multiple of BufferSize that does not exceed the stream length, but
        /// only if the last full block on disk matches the same byte range on the server; otherwise
        /// it returns 0.
        /// </summary>
        private async Task<int> FindValidOffset(string url, Stream targetStream, CancellationToken token)
        {
            // Example: a stream length of 200,000 gives 200,000 − 3,392 = 196,608, which is three
            // full 64 KiB blocks.
            var lastValidOffset = (int)(targetStream.Length - targetStream.Length % BufferSize);
            if (lastValidOffset < BufferSize)
                return 0;

            byte[] newBuffer;
            using (var request = new HttpRequestMessage()
            {
                RequestUri = new Uri(url)
            })
            {
                // Asks for the last full block, bytes 131,072–196,607 in the example above. No
                // Method is set, so the request is sent as GET, the HttpRequestMessage default.
                request.Headers.Range = new RangeHeaderValue(lastValidOffset-BufferSize, lastValidOffset-1);
                using (var client = CreateClient())
                using (var response = await client.SendAsync(request, token).ConfigureAwait(false))
                {
                    newBuffer = await response.Content.ReadAsByteArrayAsync().WithCancellationIf(token, _settings.ForceCancelReadOnTokenCancel);
                }
            }

            // Anything other than exactly one block, such as a whole-file reply from a server that
            // ignores Range, counts as a mismatch.
            if (newBuffer == null || newBuffer.Length != BufferSize)
                return 0;

            // The local copy of the same block is read from the position that was requested
            // remotely.
            targetStream.Seek(lastValidOffset - BufferSize, SeekOrigin.Begin);

            var buffer = new byte[BufferSize];
            if (await targetStream.ReadAsync(buffer, 0, BufferSize, token).WithCancellationIf(token, _settings.ForceCancelReadOnTokenCancel) != BufferSize)
                return 0;

            // A single differing byte discards the whole local file.
            for (var i = 0; i < BufferSize; i++)
            {
                if (buffer[i] != newBuffer[i])
                    return 0;
            }

            return lastValidOffset;
        }

        /// <summary>
        /// Asks only for the headers to learn the resource length.
        /// </summary>
        private async Task<int> GetSizeUsingHeadRequest(string url, CancellationToken token)
        {
            using (var request = new HttpRequestMessage
            {
                Method = HttpMethod.Head,
                RequestUri = new Uri(url)
            })
            using (var client = CreateClient())
            using (var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token))
            {
                // A missing resource gives size 0 instead of an exception. With
                // AlwaysMakeHeadRequest this sets Size to 0, and chunked Download then refuses it.
                if (response.StatusCode == HttpStatusCode.NotFound)
                    return 0;

                response.EnsureSuccessStatusCode();
                // A missing Content-Length also gives 0. The length is narrowed to int.
                return (int) response.Content.Headers.ContentLength.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Sets the timeout and turns off "Expect: 100-continue" on each client before it is used.
        /// HttpClient allows Timeout to be set only before its first request.
        /// </summary>
        private HttpClient CreateClient()
        {
            var client = _getClient();
            client.Timeout = _settings.HttpTimeout;
            client.DefaultRequestHeaders.ExpectContinue = false;
            return client;
        }
    }
}
