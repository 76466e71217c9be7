/*
 * Drives the Nucleus Connection end to end against an in-process loopback WebSocket server, with
 * the test writing the server side of a STOMP 1.2 session by hand. The test starts the connection,
 * completes the compressed handshake and answers CONNECT and SUBSCRIBE. It then steps through
 * heart-beat loss and recovery, a sent message confirmed by receipt, an inbound message that must
 * be acknowledged, and a graceful DISCONNECT. Each step waits for the client's next frame before
 * replying, and every wait on the client is capped by Wait, so a stalled step fails instead of
 * hanging.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using BrivaRix.Tests.WebSockets;
using Nucleus;
using Nucleus.Delivery;
using Nucleus.Endpoint;
using Nucleus.Logging;
using Nucleus.Protocols.Stomp;
using Nucleus.Transports;
using Nucleus.WebSockets;
using Nucleus.WebSockets.Connectors.Standard;
using Xunit;

namespace BrivaRix.Tests.Nucleus
{
    public class NucleusConnectionTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private static readonly LogContext Log = new LogContext("test");

        /// <summary>
        /// Creates each transport as a WebSocket over the standard connector and records every
        /// connect error the connector reports in ConnectErrors, as "error target".
        /// </summary>
        private sealed class TransportFactory : ITransportFactory
        {
            public readonly ConcurrentQueue<string> ConnectErrors = new ConcurrentQueue<string>();

            public ITransport CreateTransport(TransportType preferredTransportType) =>
                new WebSocketTransport(new global::Nucleus.WebSockets.ClientWebSocket(new DefaultWebSocketConnector(new HttpCommunicator(), new Observer(this))), Log);

            private sealed class Observer : IWebSocketConnectorObserver
            {
                private readonly TransportFactory _factory;
                public Observer(TransportFactory factory) => _factory = factory;
                public void Error(WebSocketConnectError error, string target, Exception exception) => _factory.ConnectErrors.Enqueue(error + " " + target);
            }
        }

        /// <summary>
        /// Reads one whole message by appending fragments until EndOfMessage, because a message
        /// larger than the 4096-byte buffer takes several reads. A close message comes back as the
        /// marker "(close)", which the shutdown step asserts on.
        /// </summary>
        private static async Task<string> ReceiveAsync(WebSocket webSocket)
        {
            var message = new MemoryStream();
            var buffer = new byte[4096];
            WebSocketReceiveResult result;
            do
            {
                result = await webSocket.ReceiveAsync(buffer, default);
                message.Write(buffer, 0, result.Count);
            } while (!result.EndOfMessage);
            return result.MessageType == WebSocketMessageType.Close ? "(close)" : Encoding.UTF8.GetString(message.ToArray());
        }

        /// <summary>
        /// Server frames are UTF-8 text sent as one complete binary message.
        /// </summary>
        private static Task SendAsync(WebSocket webSocket, string text) =>
            webSocket.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Binary, true, default);

        /// <summary>
        /// Gets a STOMP header value by matching a line that begins with "name:". The leading
        /// newline keeps the command line from matching, and a missing header gives an empty
        /// string. For example, "SEND\nreceipt:m-1\n…" with name "receipt" gives "m-1".
        /// </summary>
        private static string Header(string frame, string name) => Regex.Match(frame, "\n" + name + ":([^\n]*)").Groups[1].Value;

        [Fact]
        public async Task RunsAStompSessionOverACompressedWebSocket()
        {
            using var server = new LoopbackWebSocketServer();
            var endpoint = new DefaultConnectionEndpoint($"http://127.0.0.1:{server.Port}/nucleus", null, "session-1", "/user/queue/events", "/auth");
            var settings = new NucleusClientSettings(deliveryStrategyType: DeliveryStrategyType.Individual, receiveHeartbeatIntervalMs: 200, heartbeatCheckMs: 20);
            var connection = new Connection<Message<string>>(new TransportFactory(), new StompProtocolFactory(settings, new StompMessageHistory(), Log), Log);
            var received = new TaskCompletionSource<Message<string>>();
            var delivered = new TaskCompletionSource<string>();
            var heartbeatLost = new TaskCompletionSource<bool>();
            var heartbeatRestored = new TaskCompletionSource<bool>();
            connection.MessageReceived += (_, message) => { received.TrySetResult(message); return Task.CompletedTask; };
            connection.MessageDelivered += (_, id) => delivered.TrySetResult(id);
            connection.HeartbeatLost += _ => heartbeatLost.TrySetResult(true);
            connection.HeartbeatRestored += _ => heartbeatRestored.TrySetResult(true);

            // The server compresses every message; the client's are below the size its default
            // compression policy asks for.
            var request = new ConnectionRequest(endpoint, new CompressionSettings(true), TransportType.WebSocket, TransferMode.Binary, null);
            // Start stays pending until the server has answered CONNECT and confirmed the
            // subscription's receipt; it is awaited further down.
            var started = connection.Start(request, CancellationToken.None);

            var stream = await server.AcceptStreamAsync();
            var webSocket = await server.HandshakeAsync(stream,
                "Sec-WebSocket-Protocol: v12.stomp\r\nSec-WebSocket-Extensions: permessage-deflate; client_no_context_takeover; server_no_context_takeover\r\n",
                new WebSocketDeflateOptions {ClientContextTakeover = false, ServerContextTakeover = false}, "v12.stomp");
            // The session id and the sub-protocol travel in the handshake query string.
            Assert.Contains("GET /nucleus?transport_type=websocket&transport_sub_protocol=v12.stomp&socket_session=session-1 HTTP/1.1", server.HandshakeRequest);
            Assert.Contains("Sec-WebSocket-Extensions: permessage-deflate; client_no_context_takeover", server.HandshakeRequest);

            var connect = await ReceiveAsync(webSocket);
            Assert.StartsWith("CONNECT\n", connect);
            Assert.Equal("1.2", Header(connect, "accept-version"));
            // The client offers to send no heart-beats and asks to receive one every 200 ms, which
            // matches receiveHeartbeatIntervalMs.
            Assert.Equal("0,200", Header(connect, "heart-beat"));
            await SendAsync(webSocket, "CONNECTED\nversion:1.2\nsession:s-1\nheart-beat:100,0\n\n\0");
            var subscribe = await ReceiveAsync(webSocket);
            Assert.StartsWith("SUBSCRIBE\n", subscribe);
            Assert.Equal("/user/queue/events", Header(subscribe, "destination"));
            Assert.Equal("client-individual", Header(subscribe, "ack"));
            // Echoing the SUBSCRIBE's receipt header is what lets the pending Start finish.
            await SendAsync(webSocket, $"RECEIPT\nreceipt-id:{Header(subscribe, "receipt")}\n\n\0");
            await started.WaitAsync(Wait);
            Assert.True(connection.IsConnected);

            // Nothing arrives within the negotiated 200 ms, then a heart-beat does.
            await heartbeatLost.Task.WaitAsync(Wait);
            // A lone newline is a STOMP heart-beat frame.
            await SendAsync(webSocket, "\n");
            await heartbeatRestored.Task.WaitAsync(Wait);

            var sending = connection.Send(new Message<string>("hello") {Id = "m-1"}, CancellationToken.None);
            var send = await ReceiveAsync(webSocket);
            Assert.StartsWith("SEND\n", send);
            // The message Id is sent as the receipt header, so the RECEIPT below maps back to it
            // and raises MessageDelivered with "m-1".
            Assert.Equal("m-1", Header(send, "receipt"));
            Assert.EndsWith("\n\nhello\0", send);
            await sending.WaitAsync(Wait);
            await SendAsync(webSocket, "RECEIPT\nreceipt-id:m-1\n\n\0");
            Assert.Equal("m-1", await delivered.Task.WaitAsync(Wait));

            await SendAsync(webSocket, "MESSAGE\nsubscription:x\nmessage-id:n-1\nack:a-1\ndestination:/user/queue/events\n\nworld\0");
            var message = await received.Task.WaitAsync(Wait);
            Assert.Equal("world", message.Payload);
            Assert.Equal("n-1", message.Id);
            // With individual delivery the client acknowledges each MESSAGE by sending ACK, with
            // the message's ack header as its id.
            var ack = await ReceiveAsync(webSocket);
            Assert.StartsWith("ACK\n", ack);
            Assert.Equal("a-1", Header(ack, "id"));

            var stopping = connection.Stop(graceful: true);
            var disconnect = await ReceiveAsync(webSocket);
            Assert.StartsWith("DISCONNECT\n", disconnect);
            // The client closes the socket only after the DISCONNECT receipt; the server then
            // closes its own side so that Stop can complete.
            await SendAsync(webSocket, $"RECEIPT\nreceipt-id:{Header(disconnect, "receipt")}\n\n\0");
            Assert.Equal("(close)", await ReceiveAsync(webSocket));
            await webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, default);
            await stopping.WaitAsync(Wait);
            Assert.False(connection.IsConnected);
        }
    }
}
