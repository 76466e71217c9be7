/*
 * Carries out the plain-HTTP steps of opening a web socket over a stream that is already
 * connected. EstablishTunnel sends CONNECT and needs a 200. Handshake then goes over the same
 * stream: it sends the upgrade request, needs a 101, and checks the Upgrade, Connection and
 * Sec-WebSocket-Accept headers and the chosen subprotocol before it returns a HandshakeResponse.
 * Both methods parse replies through ReadResponseAsync. Cookies move through the options' cookie
 * container in both directions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Nucleus.WebSockets
{
    /// <summary>
    /// The HTTP a web socket connect needs: a CONNECT tunnel through a proxy and the opening
    /// handshake of RFC 6455. Responses are read byte by byte, so no frame byte after them is
    /// taken from the stream.
    /// </summary>
    public class HttpCommunicator
    {
        /// <summary>
        /// Appended to the client key and hashed with SHA-1; the Base64 of that hash is the only
        /// Sec-WebSocket-Accept value that Handshake accepts.
        /// </summary>
        private const string AcceptGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        public async Task EstablishTunnel(Uri uri, Stream stream, CancellationToken cancellationToken)
        {
            // The CONNECT target is host:port, and it is used both in the request line and in the
            // Host header.
            var target = uri.Host + ":" + uri.Port;
            await WriteAsync(stream, "CONNECT " + target + " HTTP/1.1\r\nHost: " + target + "\r\n\r\n", cancellationToken).ConfigureAwait(false);

            // The headers go into a throwaway dictionary because only the status matters here; any
            // status other than 200 aborts the connect.
            var status = await ReadResponseAsync(stream, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase), cancellationToken).ConfigureAwait(false);
            if (status != 200)
                throw new WebSocketException($"Proxy refused to open a tunnel to {target}: HTTP {status}");
        }

        public async Task<HandshakeResponse> Handshake(Uri uri, Stream stream, IClientWebSocketOptions options, CancellationToken cancellationToken)
        {
            // A fresh 16-byte random nonce becomes a 24-character Base64 key, which is used again
            // below to compute the expected accept value.
            var key = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
            // Cookies are looked up and stored against the http form of the URI: wss maps to https
            // and every other scheme maps to http.
            var httpUri = new UriBuilder(uri) {Scheme = uri.Scheme == "wss" ? "https" : "http"}.Uri;

            // PathAndQuery keeps the query string, and Authority leaves out a default port.
            var request = new StringBuilder()
                .Append("GET ").Append(uri.PathAndQuery).Append(" HTTP/1.1\r\n")
                .Append("Host: ").Append(uri.Authority).Append("\r\n")
                .Append("Upgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Version: 13\r\n")
                .Append("Sec-WebSocket-Key: ").Append(key).Append("\r\n");
            // The optional headers are written only when their lists are non-empty. Subprotocols
            // are joined with commas and extensions with semicolons, exactly as given in the
            // options.
            if (options.SubProtocols.Count > 0)
                request.Append("Sec-WebSocket-Protocol: ").Append(string.Join(", ", options.SubProtocols)).Append("\r\n");
            if (options.Extensions.Count > 0)
                request.Append("Sec-WebSocket-Extensions: ").Append(string.Join("; ", options.Extensions)).Append("\r\n");
            var cookies = options.Cookies?.GetCookieHeader(httpUri);
            if (!string.IsNullOrEmpty(cookies))
                request.Append("Cookie: ").Append(cookies).Append("\r\n");
            // The blank line ends the header block; the request has no body.
            request.Append("\r\n");
            await WriteAsync(stream, request.ToString(), cancellationToken).ConfigureAwait(false);

            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var status = await ReadResponseAsync(stream, headers, cancellationToken).ConfigureAwait(false);
            // A status other than 101 raises WebSocketNotAvailableException, which keeps it apart
            // from the plain WebSocketException raised for a malformed 101.
            if (status != 101)
                throw new WebSocketNotAvailableException($"Server answered HTTP {status} to the web socket handshake at {uri}");

            // Cookies are stored before the checks below run. Only the last Set-Cookie line
            // reaches the container, because ReadResponseAsync overwrites repeated headers.
            if (headers.TryGetValue("Set-Cookie", out var setCookie))
                options.Cookies?.SetCookies(httpUri, setCookie);

            var expectedAccept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + AcceptGuid)));
            // Upgrade must equal websocket, ignoring case. Connection only has to contain upgrade
            // somewhere, so "keep-alive, Upgrade" passes. The accept value must match exactly. A
            // missing header reads as empty and therefore fails.
            if (!string.Equals(Header(headers, "Upgrade"), "websocket", StringComparison.OrdinalIgnoreCase)
                || Header(headers, "Connection").IndexOf("upgrade", StringComparison.OrdinalIgnoreCase) < 0
                || Header(headers, "Sec-WebSocket-Accept") != expectedAccept)
                throw new WebSocketException($"Invalid web socket handshake response from {uri}");

            headers.TryGetValue("Sec-WebSocket-Protocol", out var subprotocol);
            // The server may choose no subprotocol at all, but any subprotocol it names must be
            // one of those offered.
            if (subprotocol != null && !options.SubProtocols.Contains(subprotocol))
                throw new WebSocketException($"Server chose the subprotocol '{subprotocol}', which was not requested");

            // Extensions are passed back raw, without parsing and without being checked against
            // what was offered.
            headers.TryGetValue("Sec-WebSocket-Extensions", out var extensions);
            return new HandshakeResponse(subprotocol, extensions);
        }

        /// <summary>
        /// An absent header reads as an empty string, so the checks above can call string methods
        /// without testing for null.
        /// </summary>
        private static string Header(Dictionary<string, string> headers, string name)
        {
            return headers.TryGetValue(name, out var value) ? value : string.Empty;
        }

        private static Task WriteAsync(Stream stream, string text, CancellationToken cancellationToken)
        {
            // Encoding.ASCII sends any non-ASCII character as '?'.
            var bytes = Encoding.ASCII.GetBytes(text);
            return stream.WriteAsync(bytes, 0, bytes.Length, cancellationToken);
        }

        /// <summary>
        /// Reads the status line and headers, up to the empty line, and returns the status code.
        /// </summary>
        private static async Task<int> ReadResponseAsync(Stream stream, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            // Each byte becomes the char with the same value, so bytes above 127 map to Latin-1
            // characters.
            var head = new StringBuilder();
            var one = new byte[1];
            // The loop runs until the last four characters are CR LF CR LF. A read that returns
            // zero bytes means the peer closed before the headers ended.
            while (head.Length < 4 || head.ToString(head.Length - 4, 4) != "\r\n\r\n")
            {
                if (await stream.ReadAsync(one, 0, 1, cancellationToken).ConfigureAwait(false) == 0)
                    throw new WebSocketException(WebSocketError.ConnectionClosedPrematurely, "Connection closed before the HTTP response ended");
                head.Append((char) one[0]);
            }

            // Empty entries are dropped, so the final blank lines produce no header line. For
            // example, "HTTP/1.1 101 Switching Protocols" splits to give statusParts[1] = "101",
            // which parses to 101.
            var lines = head.ToString().Split(new[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
            var statusParts = lines[0].Split(' ');
            if (statusParts.Length < 2 || !int.TryParse(statusParts[1], out var status))
                throw new WebSocketException("Invalid HTTP status line: " + lines[0]);

            foreach (var line in lines.Skip(1))
            {
                // Lines with no colon, or with a colon first, are skipped. Names and values are
                // trimmed, and a repeated name keeps its last value.
                var colon = line.IndexOf(':');
                if (colon > 0)
                    headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }

            return status;
        }
    }
}
