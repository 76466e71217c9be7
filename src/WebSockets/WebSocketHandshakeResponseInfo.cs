/*
 * Wraps the HTTP response to a WebSocket opening handshake and checks it against the request that
 * was sent. ValidateHandshakeResponse runs the checks in a fixed order (status 101, Upgrade
 * header, Connection token, accept key, then subprotocols) and throws WebSocketHandshakeException
 * carrying both request and response at the first failure. The accept check hashes the request key
 * through the injected hash helper, and the subprotocol list is parsed from the response header
 * once, on first use. Disposing the instance disposes the wrapped response.
 */
using System;
using System.Net;

namespace WebSockets
{
    internal class WebSocketHandshakeResponseInfo : IDisposable
    {
        private readonly HttpResponse _response;
        private readonly ISHA1Hash _hash;
        /// <summary>
        /// Parsed on the first read of Protocols and cached; created without thread safety, so
        /// concurrent first reads are not coordinated.
        /// </summary>
        private readonly Lazy<string[]> _protocolsLazy;
        /// <summary>
        /// Shared empty result for a response that names no subprotocol, so that case allocates no
        /// new array.
        /// </summary>
        private static readonly string[] NoProtocols = new string[0];

        internal WebSocketHandshakeResponseInfo(HttpResponse response, ISHA1Hash hash)
        {
            if (response == null) { throw new ArgumentNullException(nameof(response)); }
            if (hash == null) { throw new ArgumentNullException(nameof(hash)); }

            _response = response;
            _hash = hash;
            _protocolsLazy = new Lazy<string[]>(ParseProtocols, false);
        }

        public HttpResponse Response { get { return _response; } }

        public HttpHeaderCollection Headers { get { return _response.Headers; } }

        /// <summary>
        /// ValidateAcceptKey treats a null value from this property as a missing header and fails
        /// with its own message.
        /// </summary>
        public string EncodedAcceptKey { get { return Headers["Sec-WebSocket-Accept"]; } }

        public string[] Protocols { get { return _protocolsLazy.Value; } }

        private bool SwitchingProtocols { get { return _response.StatusCode == HttpStatusCode.SwitchingProtocols; } }

        public void ValidateHandshakeResponse(WebSocketHandshakeRequest request)
        {
            if (!SwitchingProtocols)
            {
                throw new WebSocketHandshakeException($"Any status code other than 101 (Switching Protocols) indicates that the WebSocket handshake has not succeeded (Actual status code: {((int)_response.StatusCode).ToString()} ({_response.StatusCode}))", request, _response);
            }
            // The Upgrade value must equal websocket in full, ignoring case; a missing header
            // compares as unequal and fails.
            if (!string.Equals(Headers["Upgrade"], "websocket", StringComparison.OrdinalIgnoreCase))
            {
                throw new WebSocketHandshakeException("Response lacks an Upgrade header field or the Upgrade header field contains a value that is not an ASCII case-insensitive match for the value \"websocket\"", request, _response);
            }
            if (!HasUpgradeToken(Headers["Connection"]))
            {
                throw new WebSocketHandshakeException("Response lacks a Connection header field or the Connection header field doesn't contain a token that is an ASCII case-insensitive match for the value \"Upgrade\"", request, _response);
            }
            ValidateAcceptKey(request);
            ValidateProtocols(request);
        }

        private void ValidateProtocols(WebSocketHandshakeRequest request)
        {
            // Every name in the response must appear in the request. Order is ignored, but case
            // is not.
            string[] requestProtocols = request.Protocols;
            string[] responseProtocols = Protocols;

            // Comparing counts first rejects a reply that names more protocols than were requested,
            // including any at all when the request asked for none.
            if (responseProtocols.Length > requestProtocols.Length)
            {
                throw new WebSocketHandshakeException("Server has indicated a subprotocol not requested by the client", request, _response);
            }

            // Copies are sorted so that neither the request's array nor the cached Protocols array
            // is reordered in place.
            string[] sortedRequestProtocols = new string[requestProtocols.Length];
            string[] sortedResponseProtocols = new string[responseProtocols.Length];

            requestProtocols.CopyTo(sortedRequestProtocols, 0);
            responseProtocols.CopyTo(sortedResponseProtocols, 0);

            Array.Sort(sortedRequestProtocols);
            Array.Sort(sortedResponseProtocols);

            // Each response name must occur in the request list; Array.IndexOf uses default string
            // equality, which is ordinal. Example: request [chat, superchat] with response [Chat]
            // passes the count check but fails here.
            for (int i = 0; i < sortedResponseProtocols.Length; i++)
            {
                if (Array.IndexOf(sortedRequestProtocols, sortedResponseProtocols[i]) < 0)
                {
                    throw new WebSocketHandshakeException("Server has indicated a subprotocol not requested by the client", request, _response);
                }
            }
        }

        /// <summary>
        /// Connection may hold a comma-separated token list, so each token is trimmed and compared
        /// ignoring case. Example: "keep-alive, Upgrade" splits into "keep-alive" and " Upgrade";
        /// the second trims to a match and returns true. A null header returns false.
        /// </summary>
        private static bool HasUpgradeToken(string connection)
        {
            if (connection == null) { return false; }
            foreach (string token in connection.Split(','))
            {
                if (string.Equals(token.Trim(), "Upgrade", StringComparison.OrdinalIgnoreCase)) { return true; }
            }
            return false;
        }

        private void ValidateAcceptKey(WebSocketHandshakeRequest request)
        {
            string requestEncodedKey = request.EncodedKey;

            string responseEncodedAcceptKey = this.EncodedAcceptKey;

            if (responseEncodedAcceptKey == null)
            {
                throw new WebSocketHandshakeException("Response lacks a Sec-WebSocket-Accept header field", request, _response);
            }

            string expectedAccept = GetExpectedAccept(requestEncodedKey);

            // Only the received value is trimmed, so whitespace around the header value is
            // tolerated; the base64 text itself must match exactly, case included.
            if (!string.Equals(responseEncodedAcceptKey.Trim(), expectedAccept, StringComparison.Ordinal))
            {
                throw new WebSocketHandshakeException("Sec-WebSocket-Accept contains a value other than the base64-encoded SHA-1 of the concatenation of the Sec-WebSocket-Key (as a string, not base64-decoded) with the string"
                    + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11"
                    + " but ignoring any leading and trailing whitespace",
                    request,
                    _response);
            }
        }

        /// <summary>
        /// Appends the fixed handshake string to the key as it was sent (still base64 text, not
        /// decoded), hashes the UTF-8 bytes of the result through the injected helper, and
        /// base64-encodes the hash.
        /// </summary>
        private string GetExpectedAccept(string requestEncodedKey)
        {
            string combined = requestEncodedKey + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
            byte[] combinedBytes = System.Text.Encoding.UTF8.GetBytes(combined);
            return Convert.ToBase64String(_hash.ComputeSHA1Hash(new System.ArraySegment<byte>(combinedBytes)));
        }

        private string[] ParseProtocols()
        {
            string protoString = Headers["Sec-WebSocket-Protocol"];
            // An absent or empty header yields the shared empty array; otherwise the value is
            // split on the separators from WebSocketHandshakeConstants, with no trimming of the
            // pieces.
            return string.IsNullOrEmpty(protoString)
                ? NoProtocols
                : protoString.Split(WebSocketHandshakeConstants.ProtocolSeparators);
        }

        /// <summary>
        /// Disposes the wrapped response, which the Response property keeps exposing afterwards.
        /// </summary>
        public void Dispose()
        {
            _response.Dispose();
        }
    }
}
