/*
 * Response types pairing a status code, the originating request and a multi-value header
 * dictionary, with one subclass per body form (bytes, stream or string) matching the three
 * IHttpService methods.
 */
using System.Collections.Generic;
using GartaVan.Request;

namespace GartaVan.Response
{
    public class HttpResponse
    {
        /// <summary>
        /// Stays null when the constructor received null; the Headers getter then fills it in
        /// lazily.
        /// </summary>
        private IDictionary<string, ICollection<string>> _headers;

        public HttpResponse(int statusCode, HttpRequest request, IDictionary<string, ICollection<string>> headers)
        {
            StatusCode = statusCode;
            Request = request;
            _headers = headers;
        }

        public IDictionary<string, ICollection<string>> Headers
        {
            // A null dictionary becomes an empty one on first read, and that same instance is
            // returned afterwards, so callers never see null and any additions persist.
            get { return _headers ?? (_headers = new Dictionary<string, ICollection<string>>()); }
        }

        /// <summary>
        /// Kept as a plain int, so any code, including non-standard ones, can be carried.
        /// </summary>
        public int StatusCode { get; }

        public HttpRequest Request { get; }
    }

    public class HttpResponseWithByteArrayContent : HttpResponse
    {
        public HttpResponseWithByteArrayContent(
            int statusCode,
            HttpRequest request,
            IDictionary<string, ICollection<string>> headers,
            byte[] content)
            : base(statusCode, request, headers)
        {
            Content = content;
        }

        public byte[] Content { get; }
    }

    public class HttpResponseWithStreamContent : HttpResponse
    {
        public HttpResponseWithStreamContent(
            int statusCode,
            HttpRequest request,
            IDictionary<string, ICollection<string>> headers,
            System.IO.Stream content)
            : base(statusCode, request, headers)
        {
            Content = content;
        }

        /// <summary>
        /// Handed out exactly as received; nothing in these classes reads, rewinds or disposes it.
        /// </summary>
        public System.IO.Stream Content { get; }
    }

    public class HttpResponseWithStringContent : HttpResponse
    {
        public HttpResponseWithStringContent(
            int statusCode,
            HttpRequest request,
            IDictionary<string, ICollection<string>> headers,
            string content)
            : base(statusCode, request, headers)
        {
            Content = content;
        }

        public string Content { get; }
    }
}
