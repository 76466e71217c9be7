/*
 * Runs the whole STOMP-over-WebSocket client stack against a loopback server that plays the broker
 * by reading and writing raw frame text. One WebSocket client is shared by the connection, the
 * sender and the messenger, StompOverWebSocketsMessenger and the typed Messenger sit on top, and a
 * connect strategy drives the session. The test follows one life cycle in order: CONNECT and
 * SUBSCRIBE, an ERROR frame followed by a MESSAGE that must be delivered and acknowledged, a
 * server-side close that must bring a reconnect with a fresh session, and a client DISCONNECT
 * ending in a normal WebSocket close.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BrivaRix.Tests.WebSockets;
using Messaging;
using Messaging.Stomp;
using Messaging.WebSockets;
using Newtonsoft.Json;
using WebSockets;
using Xunit;
using Net = System.Net.WebSockets;

namespace BrivaRix.Tests.Messaging
{
    public class StompMessagingTests
    {
        /// <summary>
        /// Upper bound for each wait on the server or the subscriber, so a missing frame fails the
        /// test instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        public class Greeting
        {
            /// <summary>
            /// Filled by Json.NET from the "Name" key of the MESSAGE body.
            /// </summary>
            public string Name;
        }

        /// <summary>
        /// Message type from the frame's "type" header, payload from its JSON body.
        /// </summary>
        private sealed class JsonBodyConverter : IMessageConverter<StompMessage, string>
        {
            /// <summary>
            /// STOMP frame bodies end in a NUL byte, which JSON parsing would reject, so it is
            /// trimmed before the body is kept as the raw payload; the id and the type come from
            /// the message-id and type headers.
            /// </summary>
            public ParsedRawMessage<StompMessage, string> GetParsedRawMessage(StompMessage rawMessage) =>
                new ParsedRawMessage<StompMessage, string>(rawMessage.Frame.Headers["message-id"], rawMessage.Frame.Headers["type"], rawMessage.Frame.Body.TrimEnd('\0'), rawMessage);

            public TPayload GetPayload<TPayload>(ParsedRawMessage<StompMessage, string> parsed) => JsonConvert.DeserializeObject<TPayload>(parsed.RawPayload);

            /// <summary>
            /// Builds the typed message by reflection, so messageType needs a public constructor
            /// taking the id, the type and the payload in that order, or Activator.CreateInstance
            /// throws.
            /// </summary>
            public object GetMessageObject(ParsedRawMessage<StompMessage, string> parsed, Type payloadType, Type messageType) =>
                Activator.CreateInstance(messageType, parsed.MessageId, parsed.MessageType, JsonConvert.DeserializeObject(parsed.RawPayload, payloadType));
        }

        /// <summary>
        /// Connect strategy with every hook left empty, so the test sees only what the base class
        /// does with the connection, the backoff and the error recognizer.
        /// </summary>
        private sealed class Strategy : MessagingConnectStrategyBase<WebSocketConnectData, WebSocketDisconnectData>
        {
            public Strategy(AmbientTaskFactory<Task<bool>> taskFactory, IConnection<WebSocketConnectData, WebSocketDisconnectData> connection)
                : base(taskFactory, connection, new Backoff(), new NothingExternal()) { }
            protected override void OnConnectionClosed(MessagingDisconnectedEventArgs args) { }
            protected override void OnConnecting(WebSocketConnectData connectData) { }
            protected override void OnConnectAttemptCanceled(OperationCanceledException e) { }
            protected override void OnConnectAttemptFailed(MessagingException e) { }
            protected override void OnDisonnectFailed(Exception e) { }
            protected override void OnConnectAttemptFailedUnexpectedly(Exception e) { }
            protected override void OnConnected() { }
            protected override void OnReconnecting() { }
            protected override void OnReconnectFailed(AggregateException e) { }
            protected override void OnDisconnecting() { }
            protected override void OnClosing() { }
        }

        /// <summary>
        /// Two attempts with a 10 ms lockout each, which keeps any retry in the test short.
        /// </summary>
        private sealed class Backoff : IBackoffConfiguration
        {
            public int MaxAttempts => 2;
            public TimeSpan GetLockout(int attempt) => TimeSpan.FromMilliseconds(10);
        }

        private sealed class NothingExternal : IErrorRecognizer
        {
            /// <summary>
            /// Returns the same exception with the flag false for every input.
            /// </summary>
            public CategorizeResult Categorize(MessagingException exception) => new CategorizeResult(exception, false);
        }

        [Fact]
        public async Task ConnectsSubscribesAcknowledgesReconnectsAndDisconnects()
        {
            using var server = new LoopbackWebSocketServer();
            var taskFactory = new AmbientTaskFactory<Task<bool>>();
            // This one client is passed to the connection, the WebSocket messenger and, through
            // the connection, the sender, so every frame sent or received goes over the same
            // socket.
            var client = WebSocketMessageClientFactory.CreateWebSocketMessageClient();
            var webSocketConnection = new WebSocketConnection(client);
            var sender = new StompOverWebSocketsSender(webSocketConnection);
            var settings = new StompSettings {Host = "games", Destination = "/user/queue/events"};
            var connection = new StompOverWebSocketsConnection(settings, sender, webSocketConnection, new NoAdditionalData());
            var stompMessenger = new StompOverWebSocketsMessenger(connection, new WebSocketMessenger(client, taskFactory), settings, new StompAcknowledger(sender, settings), taskFactory);
            var messenger = new Messenger<StompMessage, string>(stompMessenger, _ => true, new JsonBodyConverter(), taskFactory);
            var strategy = new Strategy(taskFactory, connection);

            // Subscribed before connecting, so every frame finds its subscriber in place.
            var greetings = new TaskCompletionSource<Message<Greeting>>();
            await messenger.Subscribe<Greeting>("greeting", message => { greetings.TrySetResult(message); return Task.CompletedTask; }, replayMode: MessageReplayMode.ReplayAll);

            // Accept is started before connecting so the server is already waiting when the client
            // opens its socket.
            var accepted = server.AcceptAsync();
            Assert.True((await strategy.ConnectAsync(new WebSocketConnectData(server.Uri))).IsSuccessful);
            var serverSocket = await accepted;
            // The CONNECT frame must name STOMP 1.1 and the Host given in the settings.
            Assert.StartsWith("CONNECT\naccept-version:1.1\nhost:games\n", await LoopbackWebSocketServer.ReceiveTextAsync(serverSocket));
            var subscribe = await LoopbackWebSocketServer.ReceiveTextAsync(serverSocket);
            Assert.Contains("ack:client-individual", subscribe);
            // The SUBSCRIBE frame's id header is pulled out because the server has to quote it
            // back as the subscription header of each MESSAGE.
            var subscriptionId = Regex.Match(subscribe, "\nid:([^\n]+)").Groups[1].Value;
            Assert.Equal(connection.SubscriptionId, subscriptionId);
            Assert.Equal(MessagingState.Connected, strategy.State);

            // An ERROR frame is only logged; the MESSAGE after it reaches the subscriber, and
            // handling it sends the ACK.
            await LoopbackWebSocketServer.SendTextAsync(serverSocket, "ERROR\nmessage:slow down\n\n\0");
            // In the interpolated string the doubled braces give the body {"Name":"Ann"}, the
            // frame ends with the NUL terminator, and its type header "greeting" is what the
            // subscription matches.
            await LoopbackWebSocketServer.SendTextAsync(serverSocket, $"MESSAGE\nsubscription:{subscriptionId}\nmessage-id:m-1\ndestination:/user/queue/events\ntype:greeting\n\n{{\"Name\":\"Ann\"}}\0");
            var greeting = await greetings.Task.WaitAsync(Wait);
            Assert.Equal("Ann", greeting.Payload.Name);
            Assert.Equal("m-1", greeting.MessageId);
            // The ACK has to name both the message id and the subscription id, since the
            // subscription asked for client-individual acknowledgement of each message.
            var ack = await LoopbackWebSocketServer.ReceiveTextAsync(serverSocket);
            Assert.StartsWith("ACK\n", ack);
            Assert.Contains("message-id:m-1", ack);
            Assert.Contains("subscription:" + subscriptionId, ack);

            // The server going away is not our close, so the strategy reconnects and starts a new
            // STOMP session.
            var reaccepted = server.AcceptAsync();
            await serverSocket.CloseOutputAsync(Net.WebSocketCloseStatus.EndpointUnavailable, null, default);
            var secondSocket = await reaccepted.WaitAsync(Wait);
            Assert.StartsWith("CONNECT\n", await LoopbackWebSocketServer.ReceiveTextAsync(secondSocket));
            Assert.StartsWith("SUBSCRIBE\n", await LoopbackWebSocketServer.ReceiveTextAsync(secondSocket));

            // The server side runs on its own task, so its reads of the DISCONNECT frame and the
            // close frame, and its closing reply, happen while DisconnectAsync is in progress.
            var serverSide = Task.Run(async () =>
            {
                var disconnect = await LoopbackWebSocketServer.ReceiveTextAsync(secondSocket);
                // The 64-byte buffer only has to take the close message, whose CloseStatus is
                // reported back.
                var close = await secondSocket.ReceiveAsync(new byte[64], default);
                await secondSocket.CloseOutputAsync(Net.WebSocketCloseStatus.NormalClosure, null, default);
                return disconnect + "|" + close.CloseStatus;
            });
            var result = await strategy.DisconnectAsync(new WebSocketDisconnectData(WebSocketCloseStatus.NormalClosure, "bye"));
            Assert.True(result.IsSuccessful);
            // The DISCONNECT frame has no headers and an empty body, so the expected text is the
            // command, a blank line and the NUL, joined to the close status the client sent.
            Assert.Equal("DISCONNECT\n\n\0|NormalClosure", await serverSide.WaitAsync(Wait));
            Assert.Equal(MessagingState.Disconnected, strategy.State);
        }
    }
}
