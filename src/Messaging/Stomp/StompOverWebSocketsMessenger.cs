/*
 * Turns WebSocket messages into STOMP messages for subscribers. Initialize subscribes to the
 * underlying WebSocket messenger, and each accepted message is parsed by StompFrameConverter.
 * MESSAGE frames are wrapped as StompMessage with the shared acknowledger and raised through
 * OnMessageReceived, while ERROR frames are only logged. The handler's boolean result reports
 * whether the message was handled: parse failures, subscription-id mismatches and other frame
 * types give false.
 */
using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Messaging.Stomp.Frames;
using WebSockets;
using XLog;

namespace Messaging.Stomp
{
    public class StompOverWebSocketsMessenger : RawMessengerBase<StompMessage>, IStompMessenger
    {
        private readonly IStompOverWebSocketsConnection _connection;
        private readonly IRawMessenger<WebSocketMessage> _webSocketMessenger;
        private readonly IStompSettings _settings;
        private readonly IStompAcknowledger _acknowledger;
        private readonly StompFrameConverter _frameConverter = new StompFrameConverter();

        /// <summary>
        /// Holds the subscription made in Initialize so Dispose can release it.
        /// </summary>
        private RawSubscriptionToken<WebSocketMessage> _subscriptionToken;

        private static readonly Logger Log = XLog.LogManager.Default.GetLogger(nameof(StompOverWebSocketsMessenger));

        public StompOverWebSocketsMessenger([NotNull] IStompOverWebSocketsConnection connection, [NotNull] IRawMessenger<WebSocketMessage> webSocketMessenger, [NotNull] IStompSettings settings, [NotNull] IStompAcknowledger acknowledger, [NotNull] AmbientTaskFactory<Task<bool>> ambientTaskFactory)
            : base(ambientTaskFactory)
        {
            _connection = connection;
            _webSocketMessenger = webSocketMessenger;
            _settings = settings;
            _acknowledger = acknowledger;
        }

        protected override async Task Initialize()
        {
            _subscriptionToken = await _webSocketMessenger.Subscribe(OnUnderlyingMessengerMessage, Predicate, MessageReplayMode.ReplayAll);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                _subscriptionToken.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Filter given to the WebSocket messenger: a message passes only if it is Binary with
        /// ParseBinaryPayload set or Text with ParseTextPayload set.
        /// </summary>
        private bool Predicate(WebSocketMessage message)
        {
            return message.Type == WebSocketMessageType.Binary && _settings.ParseBinaryPayload ||
                   message.Type == WebSocketMessageType.Text && _settings.ParseTextPayload;
        }

        private async Task<bool> OnUnderlyingMessengerMessage(WebSocketMessage rawMessage)
        {
            StompFrameBase frame;

            try
            {
                // The same checks as Predicate are repeated here, so the final branch covers any
                // message that reaches the handler without passing them.
                if(rawMessage.Type == WebSocketMessageType.Binary && _settings.ParseBinaryPayload)
                {
                    Log.Info(Logging.Category, $"Got WebSocket binary message. Message: {rawMessage} Trying to parse it as a STOMP message");

                    frame = GetStompFrameFromBytes(rawMessage.BinaryPayload);
                }
                else if(rawMessage.Type == WebSocketMessageType.Text && _settings.ParseTextPayload)
                {
                    Log.Info(Logging.Category, $"Got WebSocket text message. Message: {rawMessage} Trying to parse it as a STOMP message");

                    frame = GetStompFrameFromText(rawMessage.TextPayload);
                }
                else
                {
                    Log.Info(Logging.Category, $"WebSocket message has type that is not handled: {rawMessage.Type}. Won't handle");
                    return false;
                }
            }
            catch(MessagingException ex)
            {
                // Both parsing helpers rewrap StompException as MessagingException, so this one
                // catch turns any parse failure into a logged, unhandled result.
                Log.Error(Logging.Category, $"Message couldn't be parsed: {ex.Message}", ex);
                return false;
            }

            var messageFrame = frame as StompMessageFrame;
            var errorFrame = frame as StompErrorFrame;

            if(messageFrame != null)
            {
                // With MatchSubscriptionIds off every MESSAGE frame is accepted; with it on, the
                // frame's subscription header must equal the connection's SubscriptionId by
                // ordinal string equality.
                if(!_settings.MatchSubscriptionIds || messageFrame.SubscriptionId == _connection.SubscriptionId)
                {
                    Log.Info(Logging.Category, $"Received STOMP MESSAGE frame with id {messageFrame.MessageId}");

                    var message = new StompMessage(messageFrame, _acknowledger);

                    OnMessageReceived(message);

                    return true;
                }
                else
                {
                    Log.Warn(Logging.Category, $"Received STOMP MESSAGE, but subscriptions id mismatch, won't handle: {messageFrame}");
                    return false;
                }
            }
            else if(errorFrame != null)
            {
                // ERROR frames count as handled even though OnErrorReceived only logs them.
                await OnErrorReceived(errorFrame);
                return true;
            }

            // Reached for every other frame type, such as CONNECTED or RECEIPT.
            Log.Error(Logging.Category, $"Won't handle STOMP frame: {frame}");
            return false;
        }

        /// <summary>
        /// Text payloads go through the string overload, whose body keeps the terminating NUL,
        /// unlike the byte path.
        /// </summary>
        private StompFrameBase GetStompFrameFromText(string text)
        {
            try
            {
                return _frameConverter.GetFrame(text);
            }
            catch(StompException ex)
            {
                throw new MessagingException($"Error occured while deserializing STOMP message: {ex.Message}", ex);
            }
        }

        private StompFrameBase GetStompFrameFromBytes(ArraySegment<byte> bytes)
        {
            try
            {
                return _frameConverter.GetFrame(bytes);
            }
            catch(StompException ex)
            {
                throw new MessagingException($"Error occured while deserializing STOMP message: {ex.Message}", ex);
            }
        }

        private Task OnErrorReceived(StompErrorFrame errorFrame)
        {
            Log.Error(Logging.Category, $"Received STOMP ERROR frame: {errorFrame.Message}, {errorFrame.Body}");

            // Returns an already completed task, so the await in the handler does not yield.
            return Task.FromResult(true);
        }
    }
}
