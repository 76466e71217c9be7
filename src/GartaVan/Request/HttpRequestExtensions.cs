/*
 * Fluent helpers that fill an HttpRequest's header dictionary and body; each returns the same
 * request so calls can be chained. Add methods append to whatever values a header already has,
 * while Set methods replace them. Body helpers wrap bytes, a media type and a charset in a
 * RequestContent, and the string variants encode the text as UTF-8 first.
 */
using System.Collections.Generic;
using System.Text;
using GartaVan.Constants;

// ReSharper disable once CheckNamespace
namespace GartaVan.Request
{
    public static class HttpRequestExtensions
    {
        /// <summary>
        /// Used both to encode string bodies and, through WebName, as the charset label, so the
        /// bytes and the declared charset agree.
        /// </summary>
        private static readonly Encoding DefaultEncoding = Encoding.UTF8;

        /// <summary>
        /// Appends every value of every entry, so a header already present keeps its old values and
        /// gains the new ones.
        /// </summary>
        public static HttpRequest AddHeaders(
            this HttpRequest httpRequest,
            IDictionary<string, ICollection<string>> headers)
        {
            foreach (var header in headers)
            {
                var headerName = header.Key;
                var headerValue = header.Value;
                httpRequest.AddHeader(headerName, headerValue);
            }
            return httpRequest;
        }

        public static HttpRequest AddHeaders(
            this HttpRequest httpRequest,
            IDictionary<string, string> headers)
        {
            foreach (var header in headers)
            {
                var headerName = header.Key;
                var headerValue = header.Value;
                httpRequest.AddHeader(headerName, headerValue);
            }
            return httpRequest;
        }

        /// <summary>
        /// Header names are matched with the dictionary's default case-sensitive comparer, so
        /// "Accept" and "accept" become separate entries. Duplicates are kept: adding "a" twice
        /// gives ["a", "a"]. For an existing header the stored collection must accept Add.
        /// </summary>
        public static HttpRequest AddHeader(
            this HttpRequest httpRequest,
            string headerName,
            string headerValue)
        {
            if (!httpRequest.ContainsHeader(headerName))
            {
                httpRequest.Headers[headerName] = new List<string>(1) { headerValue };
            }
            else
            {
                httpRequest.Headers[headerName].Add(headerValue);
            }
            return httpRequest;
        }

        /// <summary>
        /// Each item goes through the single-value overload, so the caller's collection itself is
        /// never stored; an empty collection leaves the request unchanged and creates no key.
        /// </summary>
        public static HttpRequest AddHeader(
            this HttpRequest httpRequest,
            string headerName,
            ICollection<string> headerValue)
        {
            foreach (var headerValueItem in headerValue)
            {
                httpRequest.AddHeader(headerName, headerValueItem);
            }
            return httpRequest;
        }

        /// <summary>
        /// Wraps the value in a one-element list and delegates to the collection overload.
        /// </summary>
        public static HttpRequest SetHeader(
            this HttpRequest httpRequest,
            string headerName,
            string headerValue)
        {
            httpRequest.SetHeader(headerName, new List<string>(1) { headerValue });
            return httpRequest;
        }

        /// <summary>
        /// For an existing header the caller's collection itself is stored, so later edits to it
        /// show up in the request. For a new header the values are copied into a fresh list through
        /// AddHeader, and an empty collection adds no key at all.
        /// </summary>
        public static HttpRequest SetHeader(
            this HttpRequest httpRequest,
            string headerName,
            ICollection<string> headerValue)
        {
            if (httpRequest.ContainsHeader(headerName))
            {
                httpRequest.Headers[headerName] = headerValue;
            }
            else
            {
                httpRequest.AddHeader(headerName, headerValue);
            }
            return httpRequest;
        }

        /// <summary>
        /// Lookup uses the dictionary's comparer, which for the dictionary HttpRequest creates is
        /// case-sensitive.
        /// </summary>
        public static bool ContainsHeader(
            this HttpRequest httpRequest,
            string headerName)
        {
            return httpRequest.Headers.ContainsKey(headerName);
        }

        /// <summary>
        /// Replaces any previous body; passing null removes it.
        /// </summary>
        public static HttpRequest WithContent(
            this HttpRequest httpRequest,
            RequestContent content)
        {
            httpRequest.Content = content;
            return httpRequest;
        }

        /// <summary>
        /// Stores the array reference as given, without copying it or checking that the media type
        /// and charset fit the bytes.
        /// </summary>
        public static HttpRequest WithContent(
            this HttpRequest httpRequest,
            byte[] content,
            string mediaType,
            string charset)
        {
            httpRequest.Content = new RequestContent(content, mediaType, charset);
            return httpRequest;
        }

        /// <summary>
        /// Labels the body application/json with charset utf-8; the text is not checked to be valid
        /// JSON.
        /// </summary>
        public static HttpRequest WithJsonContent(
            this HttpRequest httpRequest,
            string jsonContent)
        {
            var content = DefaultEncoding.GetBytes(jsonContent);
            httpRequest.Content = new RequestContent(content, MediaTypes.Json, DefaultEncoding.WebName);
            return httpRequest;
        }

        /// <summary>
        /// The text must already be in key=value&amp;key=value form with escaping done; it is only
        /// converted to UTF-8 bytes.
        /// </summary>
        public static HttpRequest WithFormUrlEncodedContent(
            this HttpRequest httpRequest,
            string formUrlEncodedContent)
        {
            var content = DefaultEncoding.GetBytes(formUrlEncodedContent);
            httpRequest.Content = new RequestContent(content, MediaTypes.FormUrlEncoded, DefaultEncoding.WebName);
            return httpRequest;
        }
    }
}
