/*
 * Base for outgoing requests. It builds the request line from the method name, target and
 * HTTP/1.1, adds every header as "Name: value" and a closing blank line, then encodes the result
 * as UTF-8.
 */
using System;
using System.Text;

namespace WebSockets
{
    public abstract class HttpRequest
    {
        private const int DefaultRequestStringBuilderSize = 200;

        private const string HostHeaderName = "Host";

        private readonly Uri _requestUri;

        /// <summary>
        /// One builder per request, cleared on each render, so concurrent renders of the same
        /// instance would share it.
        /// </summary>
        private readonly StringBuilder _requestStringBuilder = new StringBuilder(DefaultRequestStringBuilderSize);

        protected HttpRequest(Uri requestUri)
        {
            if (requestUri == null)
                throw new ArgumentNullException(nameof(requestUri));

            _requestUri = requestUri;
            Host = requestUri.Host;
        }

        public Uri RequestUri => _requestUri;

        public int Port => _requestUri.Port;

        public HttpHeaderCollection Headers => _headers;

        protected abstract string MethodName { get; }

        /// <summary>
        /// Defaults to path plus query, for example "/a?b". Subclasses override it to change the
        /// target form.
        /// </summary>
        protected virtual string RequestUriString => RequestUri.PathAndQuery;

        /// <summary>
        /// Field initialisers run before the constructor body, so this collection already exists
        /// when the constructor sets Host even though it is declared below.
        /// </summary>
        private readonly HttpHeaderCollection _headers = new HttpHeaderCollection();

        public string Host
        {
            get { return Headers[HostHeaderName]; }
            private set { Headers[HostHeaderName] = value; }
        }

        public override string ToString()
        {
            return GetRequestString();
        }

        internal byte[] GetBytes()
        {
            return GetBytes(Encoding.UTF8);
        }

        internal byte[] GetBytes(Encoding encoding)
        {
            var requestString = GetRequestString();
            return encoding.GetBytes(requestString);
        }

        /// <summary>
        /// Renders "METHOD target HTTP/1.1", CRLF, each header followed by CRLF, then a final CRLF.
        /// A request with only a Host header therefore ends in two CRLFs.
        /// </summary>
        internal string GetRequestString()
        {
            _requestStringBuilder
                .Clear()
                .Append(MethodName)
                .Append(HttpConstants.Sp)
                .Append(RequestUriString)
                .Append(HttpConstants.Sp)
                .Append(HttpConstants.Version)
                .Append(HttpConstants.HttpNewLine);

            AppendHeadersString(_requestStringBuilder);

            _requestStringBuilder.Append(HttpConstants.HttpNewLine);

            return _requestStringBuilder.ToString();
        }

        private void AppendHeadersString(StringBuilder stringBuilder)
        {
            foreach (var header in Headers)
            {
                stringBuilder.Append(header.Key).Append(": ").Append(header.Value).Append(HttpConstants.HttpNewLine);
            }
        }
    }
}
