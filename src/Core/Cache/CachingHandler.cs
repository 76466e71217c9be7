/*
 * Sits in an HttpClient's handler chain and serves repeated GET requests from CacheManager files;
 * nothing in this handler expires or removes an entry.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Cache
{
    /// <summary>
    /// Answers GET requests from the cache when it holds the URI; otherwise fetches, and keeps a
    /// successful body for next time.
    /// </summary>
    public class CachingHandler : DelegatingHandler
    {
        private readonly CacheManager _cacheManager;

        public CachingHandler(CacheManager cacheManager)
        {
            _cacheManager = cacheManager;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Other methods pass straight through and are neither read from nor written to the
            // cache.
            if (request.Method != HttpMethod.Get)
            {
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }

            // The key includes the query, so /a?p=1 and /a?p=2 are separate entries.
            var key = request.RequestUri.AbsoluteUri;
            if (_cacheManager.TryGet(key, out var cached))
            {
                // A hit becomes a bare 200 with only the body, since the original response's
                // headers were never kept.
                return new HttpResponseMessage(HttpStatusCode.OK) { RequestMessage = request, Content = new ByteArrayContent(cached) };
            }

            var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                return response;
            }

            var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            _cacheManager.Put(key, body);
            var fresh = new ByteArrayContent(body);
            // The body has been read out, so the response gets new content holding the same bytes,
            // with the original content headers such as Content-Type copied over.
            foreach (var header in response.Content.Headers)
            {
                fresh.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            response.Content = fresh;
            return response;
        }
    }
}
