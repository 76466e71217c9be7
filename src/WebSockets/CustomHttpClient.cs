/*
 * Sends an HTTP GET over a socket taken from the injected factory and parses the reply by hand.
 * For secure URIs it tries each given TLS protection in turn. Each attempt creates a socket and
 * connects either directly or through a CONNECT tunnel from the proxy provider. It then
 * authenticates TLS against the target host, writes the request bytes and reads one response, or,
 * in the all-responses variant, informational responses up to the final one. Reading peeks the
 * stream until the header terminator appears, parses the status line and headers, then reads a
 * body sized by Content-Length. A failed attempt disposes its socket; cancellation and client
 * exceptions end the loop at once, while socket exceptions are kept as the inner exception of the
 * final failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WebSockets.Sockets;

namespace WebSockets
{
    public sealed partial class CustomHttpClient : ICustomHttpClient
    {
        private static readonly ILogger Log = LogManager.GetLogger(nameof(CustomHttpClient));

        /// <summary>
        /// Returned, shared by every caller, whenever a response has no Content-Length header, so
        /// the body is zero-length rather than null.
        /// </summary>
        private static readonly byte[] EmptyBody = new byte[0];

        private readonly ISocketFactory _socketFactory;
        private readonly IHttpProxyProvider _proxyProvider;

        /// <summary>
        /// One shared instance, used by the single-argument constructor, so that constructor gives
        /// a client that connects directly.
        /// </summary>
        private static readonly IHttpProxyProvider NoProxyHttpProxyProvider = new NoProxyHttpProxyProvider();

        public CustomHttpClient(ISocketFactory socketFactory, IHttpProxyProvider proxyProvider)
        {
            // Both dependencies are required here; the one-argument overload passes the no-proxy
            // provider instead of null.
            if (socketFactory == null)
                throw new ArgumentNullException(nameof(socketFactory));

            if (proxyProvider == null)
                throw new ArgumentNullException(nameof(proxyProvider));

            _socketFactory = socketFactory;
            _proxyProvider = proxyProvider;
        }

        public CustomHttpClient(ISocketFactory socketFactory)
            : this(socketFactory, NoProxyHttpProxyProvider)
        { }

        /// <summary>
        /// Returns the first response read after the request, informational or not; to get past 1xx
        /// replies use GetAllResponsesAsync.
        /// </summary>
        public async Task<HttpResponse> GetResponseAsync(HttpGetRequest request, IReadOnlyList<SocketProtection> negotiationProtocols, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            CustomSocketException lastException = null;

            var uri = request.RequestUri;
            var secure = WebSocketUriUtils.IsSecureUri(uri);
            var proxyInfo = _proxyProvider.GetProxyInfo(uri);
            // A secure URI gets one attempt per listed protection, so an empty list skips the loop
            // and throws below with a null inner exception. An insecure URI makes a single attempt
            // and never reads the list.
            var negotiationProtocolsCount = secure ? negotiationProtocols.Count : 1;
            for (var i = 0; i < negotiationProtocolsCount; i++)
            {
                var protocol = secure ? negotiationProtocols[i] : SocketProtection.None;

                ISecureSocket secureSocket = null;
                ISocket socket = null;
                try
                {
                    // For a secure URI the same object serves as both socket arguments, since
                    // ConnectToHostAsync needs its underlying socket for a proxy tunnel and its
                    // Authenticate call afterwards.
                    secureSocket = secure ? _socketFactory.GetSecureSocket(protocol) : null;
                    socket = secure ? (ISocket) secureSocket : _socketFactory.GetInsecureSocket();

                    cancellationToken.ThrowIfCancellationRequested();

                    await ConnectToHostAsync(socket, secureSocket, request.RequestUri, proxyInfo, secure,
                        cancellationToken);

                    cancellationToken.ThrowIfCancellationRequested();

                    await SendRequestInternalAsync(socket, request, cancellationToken);

                    cancellationToken.ThrowIfCancellationRequested();

                    return await ReceiveResponse(socket, false, cancellationToken);
                }
                catch (Exception ex)
                {
                    // Each attempt owns its socket, which is disposed here before either
                    // rethrowing or moving on to the next protection.
                    socket?.Dispose();

                    // Cancellation and client-level errors, such as an invalid header or
                    // Content-Length, end all attempts instead of trying the next protection.
                    if (ex is OperationCanceledException || ex is CustomHttpClientException)
                        throw;

                    // Only socket errors are recorded; any other exception type still moves on to
                    // the next protection but leaves nothing in the final exception.
                    if (ex is CustomSocketException)
                    {
                        if (secure)
                            Log.Error($"Negotiation for {protocol} failed", ex);

                        lastException = (CustomSocketException)ex;
                    }
                }

                socket = null;
            }

            // Reached only after every attempt failed without rethrowing; the last recorded socket
            // error, if any, becomes the inner exception.
            throw new CustomHttpClientException("Can't negotiate a protocol with the server.", lastException);
        }

        /// <summary>
        /// Same attempt loop as GetResponseAsync, but after sending it keeps reading while the
        /// reply is informational, so a 100 followed by a 200 yields two entries and the list
        /// always ends with a non-informational response.
        /// </summary>
        public async Task<IEnumerable<HttpResponse>> GetAllResponsesAsync(HttpGetRequest request, IReadOnlyList<SocketProtection> negotiationProtocols, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            var uri = request.RequestUri;
            var secure = WebSocketUriUtils.IsSecureUri(uri);
            var proxyInfo = _proxyProvider.GetProxyInfo(uri);
            var negotiationProtocolsCount = secure ? negotiationProtocols.Count : 1;
            CustomSocketException lastException = null;
            for (var i = 0; i < negotiationProtocolsCount; i++)
            {
                var protocol = secure ? negotiationProtocols[i] : SocketProtection.None;

                ISecureSocket secureSocket = null;
                ISocket socket = null;
                try
                {
                    secureSocket = secure ? _socketFactory.GetSecureSocket(protocol) : null;
                    socket = secure ? (ISocket) secureSocket : _socketFactory.GetInsecureSocket();
                    
                    cancellationToken.ThrowIfCancellationRequested();

                    await ConnectToHostAsync(socket, secureSocket, request.RequestUri, proxyInfo, secure,
                        cancellationToken);

                    cancellationToken.ThrowIfCancellationRequested();

                    await SendRequestInternalAsync(socket, request, cancellationToken);

                    var responses = new List<HttpResponse>();
                    HttpResponse response;
                    do
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        response = await ReceiveResponse(socket, false, cancellationToken);

                        responses.Add(response);
                    }
                    while (response.IsInformational);

                    return responses;
                }
                catch (Exception ex)
                {
                    socket?.Dispose();
                    if (ex is OperationCanceledException || ex is CustomHttpClientException)
                        throw;
                    if (ex is CustomSocketException)
                    {
                        if (secure)
                            Log.Error($"Negotiation for {protocol} failed", ex);

                        lastException = (CustomSocketException)ex;
                    }
                }

                socket = null;
            }

            throw new CustomHttpClientException("Can't negotiate a protocol with the server.", lastException);
        }

        /// <summary>
        /// The TCP connection and any tunnel must be open before the TLS handshake, which is made
        /// against the target host name, not the proxy's.
        /// </summary>
        private static async Task ConnectToHostAsync(ISocket socket, ISecureSocket secureSocket, Uri uri, ProxyInfo proxyInfo, bool secure, CancellationToken cancellationToken)
        {
            if (proxyInfo.HasProxy)
            {
                await ConnectThroughProxyAsync(socket, secureSocket, uri, proxyInfo, secure, cancellationToken);
            }
            else
            {
                Log.Debug($"Opening direct TCP connection to {uri}");
                // The cancellation token is not passed to the connect call; the caller checks it
                // only between steps.
                await socket.ConnectAsync(uri.Host, uri.Port);
            }

            if (secure)
            {
                await secureSocket.Authenticate(uri.Host);
            }
        }

        /// <summary>
        /// For secure targets the CONNECT request goes over the plain underlying socket, because
        /// TLS is negotiated only after the tunnel is open.
        /// </summary>
        private static async Task ConnectThroughProxyAsync(ISocket socket, ISecureSocket secureSocket, Uri uri, ProxyInfo proxyInfo, bool secure, CancellationToken cancellationToken)
        {
            Log.Debug($"Opening TCP connection to proxy: {proxyInfo}");

            await socket.ConnectAsync(proxyInfo.Host, proxyInfo.Port);

            Log.Debug("Sending CONNECT request to proxy to establish tunnel");

            var connectRequest = new HttpConnectRequest(uri);
            var connectSocket = secure ? secureSocket.UnderlyingSocket : socket;
            await SendRequestInternalAsync(connectSocket, connectRequest, cancellationToken);

            // Informational replies from the proxy are skipped; only the first final status
            // decides whether the tunnel opened.
            var response = await ReceiveResponse(connectSocket, true, cancellationToken);

            if (!response.IsSuccessful)
            {
                throw new CustomHttpClientProxyException("Failed to open HTTP tunnel, proxy response: " + response);
            }

            Log.Debug("Successfuly opened HTTP tunnel");
        }

        private static Task SendRequestInternalAsync(ISocket socket, HttpRequest request, CancellationToken cancellationToken)
        {
            byte[] requestBytes = request.GetBytes();

            return socket.Stream.WriteAsync(requestBytes, 0, requestBytes.Length, cancellationToken);
        }

        /// <summary>
        /// With ignoreInformational false this returns the very next response. With true it loops,
        /// logging and discarding each informational reply until a final one arrives.
        /// </summary>
        private static async Task<HttpResponse> ReceiveResponse(ISocket socket, bool ignoreInformational, CancellationToken cancellationToken)
        {
            if (!ignoreInformational)
            {
                var response = await ReadResponseAsync(socket, cancellationToken);

                Log.Debug("Received response: " + response);

                return response;
            }

            do
            {
                var response = await ReadResponseAsync(socket, cancellationToken);

                if (!response.IsInformational)
                {
                    Log.Debug("Received response: " + response);

                    return response;
                }

                Log.Debug("Received informational response, ignoring. Response: " + response);
            }
            while (true);
        }

        /// <summary>
        /// A new peekable wrapper is made for each response. The header reader takes only the
        /// header bytes off it, and the body is then read from the same wrapper.
        /// </summary>
        private static async Task<HttpResponse> ReadResponseAsync(ISocket socket, CancellationToken cancellationToken)
        {
            var peekableStream = new PeekableStream(socket.Stream);

            var responseHeaderString = await GetResponseHeaderString(peekableStream, cancellationToken);

            HttpStatusCode statusCode;
            var headersDictionary = ParseResponseHeaders(responseHeaderString, out statusCode);

            var responseBodyBytes =
                await ReadResponseBody(headersDictionary, peekableStream, cancellationToken);

            // The response keeps a reference to the socket the reply came from.
            return new HttpResponse(statusCode, new HttpHeaderCollection(headersDictionary), socket, responseBodyBytes);
        }

        private static async Task<byte[]> ReadResponseBody(Dictionary<string, string> headers, PeekableStream peekableStream, CancellationToken cancellationToken)
        {
            string contentLengthString;
            // The lookup ignores case because the dictionary is built with OrdinalIgnoreCase.
            if (headers.TryGetValue("Content-Length", out contentLengthString))
            {
                int contentLength;
                // Parsed with the invariant culture: "12" gives a 12-byte buffer, while "-1",
                // "abc" or a value beyond int range falls through to the exception below.
                if (int.TryParse(contentLengthString, NumberStyles.Integer, CultureInfo.InvariantCulture,
                    out contentLength) &&
                    contentLength >= 0)
                {
                    Log.Debug("Response Content-Length: " + contentLength);

                    var result = new byte[contentLength];
                    await peekableStream.ReadAsync(result, 0, contentLength, cancellationToken);
                    return result;
                }

                throw new CustomHttpClientException(
                    $"Invalid Content-Length in response: {contentLengthString}");
            }

            return EmptyBody;
        }

        private static Dictionary<string, string> ParseResponseHeaders(string responseHeaderString,
            out HttpStatusCode statusCode)
        {
            // Keys ignore case, and a header that repeats keeps only the value from its later
            // line.
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var responseHeaderLines = responseHeaderString.Split(HttpConstants.NewLineSeparators,
                StringSplitOptions.None);
            if (responseHeaderLines.Length == 0)
            {
                throw new CustomHttpClientException("Invalid response: no status line");
            }

            var statusLine = responseHeaderLines[0];
            // For example, "HTTP/1.1 101 Switching Protocols" gives 101.
            statusCode = GetStatusCodeFromStatusLine(statusLine);

            for (int i = 1; i < responseHeaderLines.Length; i++)
            {
                var headerLine = responseHeaderLines[i];

                // Split into at most two parts, so a value that itself contains the separator
                // stays whole.
                var keyValuePair = headerLine.Split(HttpConstants.HeaderSeparators, 2,
                    StringSplitOptions.None);

                // Blank lines are skipped rather than rejected.
                if (headerLine.Length == 0)
                    continue;

                // A non-blank line with no separator makes the whole response invalid.
                if (keyValuePair.Length != 2)
                {
                    throw new CustomHttpClientException("Invalid response header lines");
                }

                var key = keyValuePair[0].Trim(HttpConstants.TrimCharacters);
                var value = keyValuePair.Length > 1
                    ? keyValuePair[1].Trim(HttpConstants.TrimCharacters)
                    : string.Empty;
                headers[key] = value;
            }

            return headers;
        }

        private static HttpStatusCode GetStatusCodeFromStatusLine(string statusLine)
        {
            // Only the second space-separated part is used: "HTTP/1.1 200 OK" gives 200, the
            // reason phrase is ignored, and a line with no space fails.
            var statusLineParts = statusLine.Split(HttpConstants.SpaceSeparators);
            if (statusLineParts.Length < 2)
            {
                throw new CustomHttpClientException(
                    $"Expected string consisting of the protocol version followed by a numeric status code and its associated textual phrase, with each element separated by SP characters. Actual status line: {statusLine}");
            }

            int statusCode;
            // Any integer is cast, including codes that HttpStatusCode has no named member for.
            if (int.TryParse(statusLineParts[1], out statusCode))
            {
                return (HttpStatusCode)statusCode;
            }

            throw new CustomHttpClientException(
                $"Expected string consisting of the protocol version followed by a numeric status code and its associated textual phrase, with each element separated by SP characters. Actual status line: {statusLine}");
        }


        /// <summary>
        /// After each new byte the search runs again over all bytes peeked so far. Once the
        /// terminator is found at index n, n bytes plus the terminator length are taken off the
        /// stream, but only the first n are decoded. So a terminator at index 40 yields 40 decoded
        /// bytes with the terminator excluded.
        /// </summary>
        private static async Task<string> GetResponseHeaderString(PeekableStream peekableStream, CancellationToken cancellationToken)
        {
            int doubleNewLineIndex;
            do
            {
                // One byte at a time, so no byte after the header is taken off the socket: what follows (a body, the
                // next response, the first frames after a switch of protocols) is read from there.
                await peekableStream.PeekAsync(1, cancellationToken);
                doubleNewLineIndex = FindSubarray(peekableStream.PeekedBytes, HttpConstants.DoubleHttpNewLineBytes);
            } while (doubleNewLineIndex == -1);

            var headerEndIndex = doubleNewLineIndex;
            var responseHeaderByteLength = headerEndIndex + HttpConstants.DoubleHttpNewLineBytes.Count;
            var responseHeaderBytes = new byte[responseHeaderByteLength];
            // The peek stops as soon as the terminator is found, so this read takes the header and
            // terminator and leaves the stream at the first byte after them.
            peekableStream.Read(responseHeaderBytes, 0, responseHeaderByteLength);
            return Encoding.UTF8.GetString(responseHeaderBytes, 0, headerEndIndex);
        }
    }
}
