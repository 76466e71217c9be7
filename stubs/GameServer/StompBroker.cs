// Stand-in for the game's real-time server: a web socket endpoint at /stomp that speaks plain STOMP 1.2 (1.1 or 1.0
// to a client that accepts no later one). It handles CONNECT, SUBSCRIBE and UNSUBSCRIBE, SEND to the subscribers of a
// destination, DISCONNECT, and a RECEIPT for each frame that asks for one. It keeps no message, so ACK and NACK change
// nothing. It sends no heart-beats and asks for none. Each frame goes out as the same web socket message type (text or
// binary) that its session last sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public class StompBroker
    {
        public const string Path = "/stomp";

        private static readonly string[] Versions = { "1.2", "1.1", "1.0" };

        private readonly List<Session> _sessions = new List<Session>();
        private int _sessionCount;
        private int _messageCount;

        /// <summary>Takes a web socket request to the endpoint and serves its session; false for any other request.</summary>
        public bool Answers(HttpListenerContext http, Action<string> log)
        {
            var request = http.Request;
            if (request.Url.AbsolutePath != Path || !request.IsWebSocketRequest) return false;
            log($"GameServer: {request.HttpMethod} {request.Url.PathAndQuery} -> web socket");
            _ = Serve(http, log);
            return true;
        }

        private async Task Serve(HttpListenerContext http, Action<string> log)
        {
            // A STOMP sub-protocol the client offers (v12.stomp, ...) is taken; none is needed.
            var offered = (http.Request.Headers["Sec-WebSocket-Protocol"] ?? "").Split(',').Select(p => p.Trim());
            var subProtocol = offered.FirstOrDefault(p => Versions.Any(v => p == "v" + v.Replace(".", "") + ".stomp"));
            var session = new Session((await http.AcceptWebSocketAsync(subProtocol, TimeSpan.Zero)).WebSocket,
                "session-" + Interlocked.Increment(ref _sessionCount));
            try
            {
                byte[] message;
                while ((message = await session.ReceiveAsync()) != null)
                    foreach (var frame in Frame.Parse(message))
                    {
                        log($"GameServer: STOMP {session.Id} {frame.Command} {frame["destination"]}".TrimEnd());
                        if (!await Handle(session, frame)) return;
                    }
                await session.Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
            }
            catch (Exception e) when (e is WebSocketException || e is FormatException)
            {
                if (e is FormatException) await Error(session, e.Message);
            }
            finally
            {
                lock (_sessions) _sessions.Remove(session);
                session.Socket.Dispose();
            }
        }

        /// <summary>Handles a frame of the session; false when the session ends with an ERROR.</summary>
        private async Task<bool> Handle(Session session, Frame frame)
        {
            if (frame.Command == "CONNECT" || frame.Command == "STOMP")
            {
                // A client that names no version speaks 1.0.
                var accepted = (frame["accept-version"] ?? "1.0").Split(',').Select(v => v.Trim()).ToArray();
                session.Version = Versions.FirstOrDefault(accepted.Contains);
                if (session.Version == null) return await Error(session, "Supported protocol versions are " + string.Join(" ", Versions));
                lock (_sessions) _sessions.Add(session);
                await session.SendAsync(new Frame("CONNECTED", ("version", session.Version), ("session", session.Id), ("server", "GameServer"), ("heart-beat", "0,0")));
                return true;
            }
            if (session.Version == null) return await Error(session, frame.Command + " before CONNECT");

            switch (frame.Command)
            {
                case "SUBSCRIBE":
                    if (frame["destination"] == null || frame["id"] == null) return await Error(session, "SUBSCRIBE needs a destination and an id");
                    session.Subscriptions[frame["id"]] = (frame["destination"], frame["ack"] ?? "auto");
                    break;
                case "UNSUBSCRIBE":
                    // STOMP requires an id header on UNSUBSCRIBE, but this stub does not refuse a
                    // frame without one; such a frame removes nothing and is still given its
                    // RECEIPT.
                    session.Subscriptions.Remove(frame["id"] ?? "");
                    break;
                case "SEND":
                    if (frame["destination"] == null) return await Error(session, "SEND needs a destination");
                    // A SEND that carries a transaction header is delivered at once. STOMP would
                    // hold it until the transaction commits. Deliver also leaves that header out
                    // of the MESSAGE.
                    await Deliver(frame);
                    break;
                case "ACK":
                case "NACK":
                    break;
                case "DISCONNECT":
                    lock (_sessions) _sessions.Remove(session);
                    session.Subscriptions.Clear();
                    session.Version = null;
                    break;
                default:
                    // STOMP defines BEGIN, COMMIT and ABORT for transactions, but this stub does
                    // not handle them. They fall here and end the session with an ERROR, which a
                    // real STOMP server would not do.
                    return await Error(session, "Unsupported command " + frame.Command);
            }
            if (frame["receipt"] != null)
                await session.SendAsync(new Frame("RECEIPT", ("receipt-id", frame["receipt"])));
            return true;
        }

        /// <summary>A MESSAGE to each subscription to the frame's destination, with the SEND frame's own headers and body.</summary>
        private async Task Deliver(Frame send)
        {
            var destination = send["destination"];
            List<Session> sessions;
            lock (_sessions) sessions = _sessions.ToList();
            foreach (var session in sessions)
                foreach (var subscription in session.Subscriptions.Where(s => s.Value.Destination == destination).ToList())
                {
                    var id = "message-" + Interlocked.Increment(ref _messageCount);
                    var message = new Frame("MESSAGE", ("destination", destination), ("message-id", id), ("subscription", subscription.Key)) { Body = send.Body };
                    if (session.Version == "1.2" && subscription.Value.Ack != "auto") message.Headers.Add(("ack", id));
                    var own = new[] { "destination", "message-id", "subscription", "ack", "receipt", "transaction", "content-length" };
                    message.Headers.AddRange(send.Headers.Where(h => !own.Contains(h.Name)));
                    await session.SendAsync(message);
                }
        }

        private static async Task<bool> Error(Session session, string text)
        {
            try
            {
                await session.SendAsync(new Frame("ERROR", ("message", text)));
                await session.Socket.CloseOutputAsync(WebSocketCloseStatus.ProtocolError, null, CancellationToken.None);
            }
            catch (WebSocketException)
            {
            }
            return false;
        }

        private sealed class Session
        {
            private readonly SemaphoreSlim _sending = new SemaphoreSlim(1);
            private WebSocketMessageType _type = WebSocketMessageType.Text;

            public Session(WebSocket socket, string id)
            {
                Socket = socket;
                Id = id;
            }

            public WebSocket Socket { get; }

            public string Id { get; }

            /// <summary>The version agreed on CONNECT; null before it and after DISCONNECT.</summary>
            public string Version { get; set; }

            public Dictionary<string, (string Destination, string Ack)> Subscriptions { get; } = new Dictionary<string, (string, string)>();

            /// <summary>The next whole message; null once the client closes.</summary>
            public async Task<byte[]> ReceiveAsync()
            {
                var message = new MemoryStream();
                var buffer = new byte[8192];
                WebSocketReceiveResult result;
                do
                {
                    result = await Socket.ReceiveAsync(buffer, CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close) return null;
                    message.Write(buffer, 0, result.Count);
                } while (!result.EndOfMessage);
                _type = result.MessageType;
                return message.ToArray();
            }

            public async Task SendAsync(Frame frame)
            {
                await _sending.WaitAsync();
                try
                {
                    await Socket.SendAsync(frame.ToBytes(Version), _type, true, CancellationToken.None);
                }
                finally
                {
                    _sending.Release();
                }
            }
        }

        private sealed class Frame
        {
            public Frame(string command, params (string Name, string Value)[] headers)
            {
                Command = command;
                Headers = headers.ToList();
            }

            public string Command { get; }

            public List<(string Name, string Value)> Headers { get; }

            public byte[] Body { get; set; } = new byte[0];

            /// <summary>The first value of a header (a repeated header keeps its first), or null.</summary>
            public string this[string name] => Headers.FirstOrDefault(h => h.Name == name).Value;

            /// <summary>
            /// The frames of a web socket message; end-of-lines between frames (heart-beats) are skipped. A body is
            /// content-length bytes when the header is given, else it runs up to the NUL.
            /// </summary>
            public static IEnumerable<Frame> Parse(byte[] bytes)
            {
                var frames = new List<Frame>();
                var at = 0;
                while (true)
                {
                    while (at < bytes.Length && (bytes[at] == '\n' || bytes[at] == '\r')) at++;
                    if (at == bytes.Length) return frames;
                    var lines = new List<string>();
                    while (true)
                    {
                        var end = Array.IndexOf(bytes, (byte) '\n', at);
                        if (end < 0) throw new FormatException("A frame's headers do not end");
                        var line = Encoding.UTF8.GetString(bytes, at, end - at).TrimEnd('\r');
                        at = end + 1;
                        if (line.Length == 0) break;
                        lines.Add(line);
                    }
                    var frame = new Frame(lines[0]);
                    foreach (var line in lines.Skip(1))
                    {
                        var colon = line.IndexOf(':');
                        if (colon < 0) throw new FormatException("A header has no colon: " + line);
                        var (name, value) = (line.Substring(0, colon), line.Substring(colon + 1));
                        frame.Headers.Add(frame.Command == "CONNECT" || frame.Command == "STOMP" ? (name, value) : (Unescape(name), Unescape(value)));
                    }
                    var length = int.TryParse(frame["content-length"], out var given) ? given : Array.IndexOf(bytes, (byte) 0, at) - at;
                    if (length < 0 || at + length >= bytes.Length || bytes[at + length] != 0) throw new FormatException("A frame's body does not end with NUL");
                    frame.Body = bytes.Skip(at).Take(length).ToArray();
                    at += length + 1;
                    frames.Add(frame);
                }
            }

            public byte[] ToBytes(string version)
            {
                // CONNECTED headers and 1.0 frames are not escaped.
                var escape = Command != "CONNECTED" && version != "1.0";
                var head = new StringBuilder(Command).Append('\n');
                foreach (var header in Body.Length > 0 ? Headers.Append((Name: "content-length", Value: Body.Length.ToString())) : Headers)
                    head.Append(escape ? Escape(header.Name) : header.Name).Append(':').Append(escape ? Escape(header.Value) : header.Value).Append('\n');
                head.Append('\n');
                return Encoding.UTF8.GetBytes(head.ToString()).Concat(Body).Append((byte) 0).ToArray();
            }

            /// <summary>
            /// A carriage return is escaped as \r for 1.1 sessions too. STOMP 1.1 defines only the
            /// \n, \c and \\ escapes; \r was added in 1.2.
            /// </summary>
            private static string Escape(string text) =>
                text.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace(":", "\\c");

            private static string Unescape(string text)
            {
                var plain = new StringBuilder();
                for (var i = 0; i < text.Length; i++)
                {
                    // A trailing backslash is kept as it is. An undefined escape such as \t is
                    // kept as the character after the backslash. STOMP 1.2 instead treats an
                    // undefined escape sequence as a fatal protocol error.
                    if (text[i] != '\\' || i + 1 == text.Length) { plain.Append(text[i]); continue; }
                    var escaped = text[++i];
                    plain.Append(escaped == 'r' ? '\r' : escaped == 'n' ? '\n' : escaped == 'c' ? ':' : escaped);
                }
                return plain.ToString();
            }
        }
    }
}
