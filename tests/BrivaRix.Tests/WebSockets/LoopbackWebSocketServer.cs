/*
 * Runs a minimal web socket server on a free loopback port so the client tests have a real peer. A
 * test calls AcceptStreamAsync to take one TCP connection, optionally acting as an HTTP proxy by
 * answering a CONNECT first. It then calls HandshakeAsync on that same stream to read the upgrade
 * request and write the 101 reply. After that, .NET's server-side WebSocket takes over the stream.
 * AcceptAsync chains both steps for the plain case, and the last CONNECT and handshake texts are
 * kept in properties so tests can inspect what the client sent.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace BrivaRix.Tests.WebSockets
{
    /// <summary>
    /// A web socket server on 127.0.0.1 for the tests: it answers the opening handshake itself
    /// (after a proxy CONNECT, if asked) and then hands the stream to .NET's server web socket.
    /// </summary>
    internal sealed class LoopbackWebSocketServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the operating system choose a free port, so parallel tests never collide;
        /// Port reads the chosen one back after Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);

        public LoopbackWebSocketServer()
        {
            _listener.Start();
        }

        public int Port => ((IPEndPoint) _listener.LocalEndpoint).Port;

        public Uri Uri => new Uri($"ws://127.0.0.1:{Port}/ws");

        public string ConnectRequest { get; private set; }

        public string HandshakeRequest { get; private set; }

        public Task<Stream> AcceptStreamAsync() => AcceptStreamAsync(false);

        /// <summary>
        /// With asProxy set, the first request head on the connection is a CONNECT; after the 200
        /// reply the same stream carries the tunnelled handshake, so HandshakeAsync must be called
        /// on the returned stream next.
        /// </summary>
        public async Task<Stream> AcceptStreamAsync(bool asProxy)
        {
            var client = await _listener.AcceptTcpClientAsync();
            Stream stream = client.GetStream();
            if (asProxy)
            {
                ConnectRequest = await ReadHeadAsync(stream);
                await WriteAsync(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
            }
            return stream;
        }

        /// <summary>
        /// Answers the handshake with the given extra response header lines and Connection value.
        /// </summary>
        public async Task<WebSocket> HandshakeAsync(Stream stream, string extraHeaders = "", WebSocketDeflateOptions deflate = null, string subProtocol = null, string connection = "Upgrade")
        {
            HandshakeRequest = await ReadHeadAsync(stream);
            // Takes the first non-space token after the Sec-WebSocket-Key header, matched
            // case-insensitively because header names are not case-sensitive.
            var key = Regex.Match(HandshakeRequest, @"Sec-WebSocket-Key:\s*(\S+)", RegexOptions.IgnoreCase).Groups[1].Value;
            // The accept value is the base64 SHA-1 of the key joined with the fixed GUID the web
            // socket protocol defines, which is what a client checks before it accepts the
            // upgrade.
            var accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            // extraHeaders is inserted just before the closing blank line, so each extra header
            // must end with its own CRLF or it merges into the terminator.
            await WriteAsync(stream, "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: " + connection + "\r\nSec-WebSocket-Accept: " + accept + "\r\n" + extraHeaders + "\r\n");
            // KeepAliveInterval of zero keeps the server from sending pings of its own, so only
            // the client's pings appear on the wire; deflate and subProtocol pass straight through
            // to the server socket.
            return WebSocket.CreateFromStream(stream, new WebSocketCreationOptions {IsServer = true, KeepAliveInterval = TimeSpan.Zero, DangerousDeflateOptions = deflate, SubProtocol = subProtocol});
        }

        /// <summary>
        /// Takes no proxy CONNECT, deflate options or subprotocol, so it fits only a direct, plain
        /// connection.
        /// </summary>
        public async Task<WebSocket> AcceptAsync(string extraHeaders = "", string connection = "Upgrade") => await HandshakeAsync(await AcceptStreamAsync(), extraHeaders, connection: connection);

        /// <summary>
        /// Returns whatever one receive delivered, at most 65536 bytes, decoded as UTF-8.
        /// </summary>
        public static async Task<string> ReceiveTextAsync(WebSocket webSocket)
        {
            var buffer = new byte[65536];
            var result = await webSocket.ReceiveAsync(buffer, default);
            return Encoding.UTF8.GetString(buffer, 0, result.Count);
        }

        public static Task SendTextAsync(WebSocket webSocket, string text) =>
            webSocket.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, default);

        /// <summary>
        /// Reads one byte at a time so it never consumes anything past the blank line; those later
        /// bytes belong to the tunnelled handshake or to the web socket frames. If the stream ends
        /// first, the partial head is returned.
        /// </summary>
        private static async Task<string> ReadHeadAsync(Stream stream)
        {
            var head = new StringBuilder();
            var one = new byte[1];
            while (!head.ToString().EndsWith("\r\n\r\n") && await stream.ReadAsync(one, 0, 1) == 1)
                head.Append((char) one[0]);
            return head.ToString();
        }

        private static Task WriteAsync(Stream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            return stream.WriteAsync(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
