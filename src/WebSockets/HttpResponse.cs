/*
 * Parsed HTTP response: status, headers and body, plus the socket it came in on. Disposing the
 * response closes that socket. The body text is decoded as UTF-8 on first use and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using WebSockets.Sockets;

namespace WebSockets
{
    public sealed class HttpResponse : IDisposable
    {
        /// <summary>
        /// Created only the first time ToString runs and reused after that.
        /// </summary>
        private readonly Lazy<StringBuilder> _stringBuilderLazy = new Lazy<StringBuilder>();

        private readonly HttpStatusCode _statusCode;
        private readonly ISocket _socket;
        private readonly HttpHeaderCollection _headers;
        private readonly Lazy<string> _bodyString;
        private readonly byte[] _bodyBytes;

        public HttpResponse(HttpStatusCode statusCode, HttpHeaderCollection headers, ISocket socket, byte[] bodyBytes)
        {
            if (headers == null)
                throw new ArgumentNullException(nameof(headers));

            if (socket == null)
                throw new ArgumentNullException(nameof(socket));

            if (bodyBytes == null)
                throw new ArgumentNullException(nameof(bodyBytes));

            _statusCode = statusCode;
            _headers = headers;
            _socket = socket;
            _bodyBytes = bodyBytes;
            // LazyThreadSafetyMode.None decodes once without locking, so the first access to
            // BodyString should not race across threads.
            _bodyString = new Lazy<string>(GetBodyString, LazyThreadSafetyMode.None);
        }

        public HttpHeaderCollection Headers => _headers;

        public ISocket Socket => _socket;

        public HttpStatusCode StatusCode => _statusCode;

        /// <summary>
        /// Integer division by 100 keeps the first digit, so 404 gives 4, which is then cast to
        /// HttpStatusCodeClass.
        /// </summary>
        public HttpStatusCodeClass StatusCodeClass => (HttpStatusCodeClass) ((int) _statusCode/100);

        public IReadOnlyList<byte> BodyBytes => _bodyBytes;

        public string BodyString => _bodyString.Value;

        public bool HasBody => _bodyBytes.Length > 0;

        public bool IsInformational => StatusCodeClass == HttpStatusCodeClass.Informational;

        public bool IsSuccessful => StatusCodeClass == HttpStatusCodeClass.Successful;

        public bool IsRedirection => StatusCodeClass == HttpStatusCodeClass.Redirection;

        public bool IsClientError => StatusCodeClass == HttpStatusCodeClass.ClientError;

        public bool IsInternalServerError => StatusCodeClass == HttpStatusCodeClass.InternalServerError;

        /// <summary>
        /// Renders "HTTP &lt;code&gt;", then one line per header, then the body text if there is
        /// one; a 204 with no headers gives just "HTTP 204".
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = _stringBuilderLazy.Value;
            stringBuilder.Clear()
                .Append("HTTP ")
                .Append((int) _statusCode)
                .AppendLine();

            foreach (var headerKvp in Headers)
            {
                stringBuilder.Append(headerKvp.Key).Append(": ").Append(headerKvp.Value).AppendLine();
            }

            if (HasBody)
            {
                stringBuilder.Append(BodyString);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Closes the socket, which is also the connection any later responses on it would be read
        /// from.
        /// </summary>
        public void Dispose()
        {
            _socket.Dispose();
        }

        private string GetBodyString()
        {
            if (_bodyBytes == null)
                return string.Empty;

            return Encoding.UTF8.GetString(_bodyBytes, 0, _bodyBytes.Length);
        }
    }
}
