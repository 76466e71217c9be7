/*
 * Wraps another IHttpService so that each request and its outcome are written to a logger, while
 * the inner service's response or exception passes through unchanged. Each public method hands a
 * closure over the inner call to a wrapper for its content type. That wrapper takes the next
 * request id from a shared counter, and the generic DecorateRequest logs the outgoing request
 * before awaiting the call. A failure is logged as an error and rethrown. A success is logged as a
 * response line under the same id, so request and result lines can be paired.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.Logger;
using GartaVan;
using GartaVan.Exceptions;
using GartaVan.Request;
using GartaVan.Response;

namespace UserService.GartaVan.Logging
{
    public class LoggingHttpServiceDecorator : IHttpService
    {
        private readonly IHttpService _httpService;
        private readonly ILogger _logger;
        /// <summary>
        /// Starts at zero and grows by one per request, so the first request is logged as [0]. In
        /// the default unchecked context it wraps to a negative value after int.MaxValue.
        /// </summary>
        private int _requestCounter;

        public LoggingHttpServiceDecorator(IHttpService httpService, ILogger logger)
        {
            _httpService = httpService;
            _logger = logger;
        }

        public Task<HttpResponseWithStringContent> GetStringResponseAsync(HttpRequest request, CancellationToken token)
        {
            // The lambda defers the inner call, so it starts only after the request has been
            // logged inside DecorateRequest.
            return DecorateStringResponse(request, () => _httpService.GetStringResponseAsync(request, token));
        }
        
        public Task<HttpResponseWithByteArrayContent> GetByteResponseAsync(HttpRequest request, CancellationToken token)
        {
            return DecorateByteArrayResponse(request, () => _httpService.GetByteResponseAsync(request, token));
        }
        
        public Task<HttpResponseWithStreamContent> GetStreamResponseAsync(HttpRequest request, CancellationToken token)
        {
            return DecorateStreamResponse(request, () => _httpService.GetStreamResponseAsync(request, token));
        }

        private async Task<HttpResponseWithStringContent> DecorateStringResponse(HttpRequest request, Func<Task<HttpResponseWithStringContent>> action)
        {
            // Postfix increment returns the old value: with the counter at 0, this request gets id
            // 0 and the counter becomes 1.
            var requestId = _requestCounter++;
            var resp = await DecorateRequest(requestId, request, action);
            // Reached only when DecorateRequest returned normally. A failed request therefore logs
            // one request line and one error line, with no response line.
            _logger.Log(LogLevel.Info, FormatStringResponse(requestId, resp));
            return resp;
        }

        private async Task<HttpResponseWithByteArrayContent> DecorateByteArrayResponse(HttpRequest request, Func<Task<HttpResponseWithByteArrayContent>> action)
        {
            var requestId = _requestCounter++;
            var resp = await DecorateRequest(requestId, request, action);
            _logger.Log(LogLevel.Info, FormatByteArrayResponse(requestId, resp));
            return resp;
        }
        
        private async Task<HttpResponseWithStreamContent> DecorateStreamResponse(HttpRequest request, Func<Task<HttpResponseWithStreamContent>> action)
        {
            var requestId = _requestCounter++;
            var resp = await DecorateRequest(requestId, request, action);
            _logger.Log(LogLevel.Info, FormatStreamResponse(requestId, resp));
            return resp;
        }

        private async Task<T> DecorateRequest<T>(int requestId, HttpRequest request, Func<Task<T>> action)
            where T : HttpResponse
        {
            _logger.Log(LogLevel.Info, FormatRequest(requestId, request));
            T res;
            // Every catch branch logs at Error level and then uses a bare throw, which keeps the
            // original stack trace; the final branch catches any other exception type.
            try
            {
                res = await action();
            }
            catch (OperationCanceledException ex)
            {
                _logger.Log(LogLevel.Error, FormatException(requestId, ex));
                throw;
            }
            catch (InvalidOperationException ex)
            {
                _logger.Log(LogLevel.Error, FormatException(requestId, ex));
                throw;
            }
            catch (NoResponseException ex)
            {
                _logger.Log(LogLevel.Error, FormatException(requestId, ex));
                throw;
            }
            catch (Exception ex)
            {
                _logger.Log(LogLevel.Error, FormatException(requestId, ex));
                throw;
            }
            return res;
        }
        
        private static string FormatRequest(int requestId, HttpRequest request)
        {
            // For id 3 and a GET request this starts as "[3] -> method: GET url: " followed by the
            // URL.
            var sb = string.Format("[{0}] -> method: {1} url: {2}", requestId, request.HttpMethod, request.Url);

            // If either Content level is null, the comparison becomes null > 0, which is false, so
            // no body section is added. A present body is always decoded as UTF-8.
            if (request.Content?.Content?.Length > 0)
            {
                sb += Environment.NewLine + "body:" + Environment.NewLine + Encoding.UTF8.GetString(request.Content.Content);
            }

            if (request.Headers.Count > 0)
            {
                sb += Environment.NewLine + "headers:";

                foreach (var header in request.Headers)
                {
                    // Masked headers still show their name, e.g. "Authorization: ***"; other
                    // values are joined with ", ".
                    var value = IsSensitiveHeader(header.Key) ? "***" : string.Join(", ", header.Value);
                    sb += Environment.NewLine + header.Key + ": " + value;
                }
            }

            return sb;
        }

        private static bool IsSensitiveHeader(string name)
        {
            // The comparison is ordinal and ignores case, so "authorization" or "COOKIE" are
            // masked too.
            return string.Equals(name, "Authorization", StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, "Cookie", StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, "sessionToken", StringComparison.OrdinalIgnoreCase);
        }

        private static string FormatStringResponse(int requestId, HttpResponseWithStringContent response)
        {
            // The whole string body is logged as is. Stream and byte-array responses log only a
            // fixed word, so their content is never read here.
            return string.Format("[{0}] <- status code: {1}, content: {2}", requestId, response.StatusCode, response.Content);
        }

        private static string FormatStreamResponse(int requestId, HttpResponseWithStreamContent response)
        {
            return string.Format("[{0}] <- status code: {1}, content: Stream", requestId, response.StatusCode);
        }

        private static string FormatByteArrayResponse(int requestId, HttpResponseWithByteArrayContent response)
        {
            return string.Format("[{0}] <- status code: {1}, content: ByteArray", requestId, response.StatusCode);
        }

        private static string FormatException(int requestId, Exception e)
        {
            // GetType().Name gives the short type name without its namespace, e.g.
            // "TaskCanceledException".
            return string.Format("[{0}] <- Http error. {1}: {2}", requestId, e.GetType().Name, e.Message);
        }
    }
}
