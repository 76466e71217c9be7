// The example's first step: 018's STOMP messenger over 039/040's web socket client. It subscribes to a message type,
// connects through its connect strategy (which starts the STOMP session and subscribes to the destination), sends a
// SEND frame to that destination and waits for the server to hand the message back.
using System;
using System.Net.WebSockets;
using System.Threading.Tasks;
using Messaging;
using Messaging.Stomp;
using Messaging.Stomp.Frames;
using Messaging.WebSockets;
using Newtonsoft.Json;
using WebSockets;
using WebSocketCloseStatus = WebSockets.WebSocketCloseStatus;

namespace ClientLibraries
{
    /// <summary>
    /// Both the subscription, through the settings, and the SEND frame use this destination, so the
    /// server routes the sent frame back to this client's own subscription.
    /// </summary>
    public static class StompMessengerStep
    {
        public const string Destination = "/topic/example";

        /// <summary>
        /// The payload type; its JSON form, {"Text":"..."}, is the frame body in both directions.
        /// </summary>
        public class Greeting
        {
            public string Text;
        }

        public static async Task<string> Run(Uri server)
        {
            // One task factory is shared by the web socket messenger, the STOMP messenger, the
            // generic messenger and the connect strategy.
            var taskFactory = new AmbientTaskFactory<Task<bool>>();
            // A single client underlies both the web socket connection and the web socket
            // messenger, so frames are sent and received through the same client.
            var client = WebSocketMessageClientFactory.CreateWebSocketMessageClient();
            var webSocket = new WebSocketConnection(client);
            var sender = new StompOverWebSocketsSender(webSocket);
            // Auto acknowledgement: the server keeps no message to deliver again.
            var settings = new StompSettings { Host = server.Host, Destination = Destination, AcknowledgeMode = StompAcknowledgeMode.Auto };
            var connection = new StompOverWebSocketsConnection(settings, sender, webSocket, new NoAdditionalData());
            var stomp = new StompOverWebSocketsMessenger(connection, new WebSocketMessenger(client, taskFactory), settings, new StompAcknowledger(sender, settings), taskFactory);
            // The filter accepts every raw message; the using blocks dispose the strategy, then
            // the messenger, on leaving, also when a step throws.
            using (var messenger = new Messenger<StompMessage, string>(stomp, _ => true, new TypeHeaderJsonConverter(), taskFactory))
            using (var strategy = new ConnectStrategy(taskFactory, connection))
            {
                var received = new TaskCompletionSource<Message<Greeting>>();
                // The handler is registered before connecting so it is in place before the echo
                // can arrive; TrySetResult keeps only the first greeting and ignores any later
                // one.
                await messenger.Subscribe<Greeting>("greeting", message => { received.TrySetResult(message); return Task.CompletedTask; }, replayMode: MessageReplayMode.ReplayAll);

                var uri = new UriBuilder(server) { Scheme = "ws", Path = "stomp" }.Uri;
                var connected = await strategy.ConnectAsync(new WebSocketConnectData(uri));
                // The failure becomes an exception with the strategy's exception as its inner one,
                // which Program prints as the base cause.
                if (!connected.IsSuccessful) throw new Exception($"connecting to {uri} failed", connected.Exception);

                var send = new StompSendFrame { Destination = Destination, ContentType = "application/json", Body = JsonConvert.SerializeObject(new Greeting { Text = "Hello over STOMP" }) };
                // The converter reads this header as the message type, so it has to match the
                // "greeting" subscription for the handler to be reached.
                send.Headers["type"] = "greeting";
                await sender.SendStompFrame(send);
                // No timeout here; Program's WaitAsync gives up on the whole step after 30
                // seconds.
                var echoed = await received.Task;

                var disconnected = await strategy.DisconnectAsync(new WebSocketDisconnectData(WebSocketCloseStatus.NormalClosure, "done"));
                if (!disconnected.IsSuccessful) throw new Exception("disconnecting failed", disconnected.Exception);
                return $"sent '{send.Body}' to {Destination} at {uri}, got it back as message {echoed.MessageId} of type {echoed.MessageType}: \"{echoed.Payload.Text}\"; disconnected";
            }
        }

        /// <summary>
        /// The message type is the frame's "type" header, the payload its JSON body.
        /// </summary>
        private sealed class TypeHeaderJsonConverter : IMessageConverter<StompMessage, string>
        {
            /// <summary>
            /// Id and type come from the frame's headers; trailing NUL characters, the STOMP frame
            /// terminator, are trimmed off the body before it is parsed as JSON.
            /// </summary>
            public ParsedRawMessage<StompMessage, string> GetParsedRawMessage(StompMessage rawMessage) =>
                new ParsedRawMessage<StompMessage, string>(rawMessage.Frame.Headers["message-id"], rawMessage.Frame.Headers["type"], rawMessage.Frame.Body.TrimEnd('\0'), rawMessage);

            public TPayload GetPayload<TPayload>(ParsedRawMessage<StompMessage, string> parsed) => JsonConvert.DeserializeObject<TPayload>(parsed.RawPayload);

            /// <summary>
            /// The message object is built by reflection, so its type needs a public constructor
            /// taking id, type and payload in that order; Activator throws otherwise.
            /// </summary>
            public object GetMessageObject(ParsedRawMessage<StompMessage, string> parsed, Type payloadType, Type messageType) =>
                Activator.CreateInstance(messageType, parsed.MessageId, parsed.MessageType, JsonConvert.DeserializeObject(parsed.RawPayload, payloadType));
        }

        /// <summary>
        /// Connects once, a second attempt after a failure; tells nothing to the user and hands no error on.
        /// </summary>
        private sealed class ConnectStrategy : MessagingConnectStrategyBase<WebSocketConnectData, WebSocketDisconnectData>
        {
            public ConnectStrategy(AmbientTaskFactory<Task<bool>> taskFactory, IConnection<WebSocketConnectData, WebSocketDisconnectData> connection)
                : base(taskFactory, connection, new Backoff(), new NoExternalErrors()) { }
            /// <summary>
            /// Every hook is empty, so the results of ConnectAsync and DisconnectAsync are the only
            /// sign of success or failure.
            /// </summary>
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

        private sealed class Backoff : IBackoffConfiguration
        {
            /// <summary>
            /// Two attempts at most, with the same 500 ms lockout whatever the attempt number.
            /// </summary>
            public int MaxAttempts => 2;
            public TimeSpan GetLockout(int attempt) => TimeSpan.FromMilliseconds(500);
        }

        private sealed class NoExternalErrors : IErrorRecognizer
        {
            /// <summary>
            /// Every exception gets the same categorization, flagged false, whatever its kind.
            /// </summary>
            public CategorizeResult Categorize(MessagingException exception) => new CategorizeResult(exception, false);
        }
    }
}
