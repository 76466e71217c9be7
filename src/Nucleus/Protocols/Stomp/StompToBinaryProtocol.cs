/*
 * Turns STOMP frames into bytes for a byte channel and back, using one frame converter in each
 * direction. On start it sends CONNECT with the configured heartbeat intervals and requires a
 * CONNECTED reply with a session header. It then subscribes with a receipt that must echo its own
 * id, and sets up heartbeat from the negotiated intervals. Incoming frames are routed by command:
 * ERROR marks the protocol as failed, MESSAGE and unknown frames go to receivers, and RECEIPT
 * frames become delivery notices. When acknowledgement is not Auto, each message is checked
 * against a shared history and acknowledged through a sender started in BeforeStart and stopped in
 * AfterStop.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Logging;
using Stomp;
using Stomp.Frames;

using System.Threading.Channels;

namespace Nucleus.Protocols.Stomp
{
    public class StompToBinaryProtocol : AbstractProtocolOverChannel<StompFrameBase, byte[]>
    {
        private static readonly Logger Log = LogManager.GetLogger(nameof(StompToBinaryProtocol));

        private readonly StompProtocolSettings _settings;
        private readonly StompMessageHistory _messageHistory;
        private readonly StompFrameConverter _frameConverter = new StompFrameConverter();
        /// <summary>
        /// Each instance makes its own receipt and subscription ids, so a RECEIPT reply can be
        /// matched to the frame that asked for it.
        /// </summary>
        private readonly string _subscriptionReceiptId = Guid.NewGuid().ToString();
        private readonly string _disconnectReceiptId = Guid.NewGuid().ToString();
        private readonly string _subscriptionId = Guid.NewGuid().ToString();

        /// <summary>
        /// Set when an ERROR frame arrives, after which StopHandshake sends no DISCONNECT.
        /// </summary>
        private bool _protocolErrorOccurred;
        /// <summary>
        /// Stays null in Auto ack mode, which is why AfterStop checks it before stopping.
        /// </summary>
        private StompAcknowledgeSender _ackSender;


        public StompToBinaryProtocol(Channel<Job<byte[]>, byte[]> channel, LogContext logContext, StompProtocolSettings settings, StompMessageHistory messageHistory)
            : base(channel, logContext, settings.StopHandshakeTimeout)
        {
            _settings = settings;
            _messageHistory = messageHistory;
        }

        protected override byte[] Encode(StompFrameBase message)
        {
            return _frameConverter.GetFrameBytes(message);
        }

        protected override StompFrameBase Decode(byte[] payload)
        {
            Log.Debug(LogContext, $"ConnectionId {ConnectionId}: Decoding message, size: {payload.Length}");
            return _frameConverter.GetFrame(payload);
        }

        /// <summary>
        /// Uses CancellationToken.None, so the heartbeat send is not tied to any caller's token.
        /// </summary>
        protected override Task HandleSendHeartbeatLost()
        {
            var f = new StompHeartbeatFrame();
            return Send(f, CancellationToken.None);
        }

        protected override async Task StartHandshake(CancellationToken cancellationToken)
        {
            // Intervals are cast to whole milliseconds as int; for example, 10 seconds becomes
            // 10000.
            var heartbeatSettings = new StompHeartbeatSettings((int)_settings.SendHeartbeatInterval.TotalMilliseconds, (int)_settings.ReceiveHeartbeatInterval.TotalMilliseconds);
            var connectFrame = new StompConnectFrame(StompCommand.Connect)
            {
                AcceptVersion = StompVersion.Ver12,
                Host = _settings.Host,
                Heartbeat = heartbeatSettings
            };

            StompFrameBase response;
            // Waiting for ERROR as well as CONNECTED lets a refusal end the wait, and the command
            // check below then turns it into a ProtocolException.
            response = await SendAndWaitFor(connectFrame, MatchCommands(StompCommand.Connected, StompCommand.Error), cancellationToken).ConfigureAwait(false);


            if (response.Command != StompCommand.Connected)
            {
                throw new ProtocolException($"ConnectionId {ConnectionId}: Start handshake failed. Expected {StompCommand.Connected} frame, got {response.Command} frame");
            }

            // Validate 
            if (!response.Headers.TryGetValue("session", out string session))
            {
                throw new ProtocolException($"ConnectionId {ConnectionId}: Start handshake failed. No 'session' header present in {response.Command} frame");
            }

            // The cast is reached only after the command was checked as Connected.
            var connected = (StompConnectedFrame)response;
            heartbeatSettings = heartbeatSettings.NegotiateWith(connected.Heartbeat);

            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Negotiated heartbeat settings {heartbeatSettings}");

            var subscribeFrame = new StompSubscribeFrame
            {
                AcknowledgeMode = _settings.ClientAckMode,
                Destination = _settings.Destination,
                SubscriptionId = _subscriptionId,
                Receipt = _subscriptionReceiptId
            };

            // The Receipt header asks the server to confirm the subscription, so failures show up
            // during the handshake instead of later.
            response = await SendAndWaitFor(subscribeFrame, MatchCommands(StompCommand.Receipt, StompCommand.Error), cancellationToken).ConfigureAwait(false);

            if (response.Command != StompCommand.Receipt)
            {
                throw new ProtocolException($"ConnectionId {ConnectionId}: Start handshake failed. Expected {StompCommand.Receipt} frame, got {response.Command} frame");
            }

            var receiptId = ((StompReceiptFrame)response).ReceiptId;
            // A RECEIPT carrying any other id is rejected, even though it matched the wait
            // predicate.
            if (receiptId != _subscriptionReceiptId)
            {
                throw new ProtocolException($"ConnectionId {ConnectionId}: Start handshake failed. Invalid receiptId. Expected {_subscriptionReceiptId}, got {receiptId}");
            }

            // The receive interval is passed first and the send interval second, both taken from
            // the negotiated settings instead of the configured ones.
            SetupHeartbeat(heartbeatSettings.ReceiveIntervalMs,
                           heartbeatSettings.SendIntervalMs,
                           _settings.HeartbeatTolerance,
                           _settings.HeartbeatCheckInterval);
        }

        protected override async Task StopHandshake(CancellationToken cancellationToken)
        {
            // After an ERROR frame no DISCONNECT is sent, so stop does not wait for a receipt.
            if (_protocolErrorOccurred)
            {
                return;
            }

            var disconnectFrame = new StompDisconnectFrame { Receipt = _disconnectReceiptId };

            var response = await SendAndWaitFor(disconnectFrame, MatchCommands(StompCommand.Receipt, StompCommand.Error), cancellationToken).ConfigureAwait(false);

            if (response.Command != StompCommand.Receipt)
            {
                throw new ProtocolException($"ConnectionId {ConnectionId}: Stop handshake failed. Expected {StompCommand.Receipt} frame, got {response.Command} frame");
            }

            var receiptId = ((StompReceiptFrame)response).ReceiptId;
            if (receiptId != _disconnectReceiptId)
            {
                throw new ProtocolException($"ConnectionId {ConnectionId}: Stop handshake failed. Invalid receiptId. Expected {_disconnectReceiptId}, got {receiptId}");
            }
        }


        private static Func<StompFrameBase, bool> MatchCommands(params StompCommand[] commands)
        {
            // The predicate keeps the commands array it was given; MatchCommands(Receipt, Error)
            // accepts a RECEIPT or ERROR frame and rejects MESSAGE.
            return f => Array.IndexOf(commands, f.Command) != -1;
        }

        protected override Task OnReceived(StompFrameBase message)
        {
            // Commands without a case here, such as heartbeats, are dropped and a completed task
            // is returned.
            switch (message.Command)
            {
                case StompCommand.Error:
                    Log.Error(LogContext, message.Body);
                    _protocolErrorOccurred = true;
                    // The flag is set before listeners are told, so a stop they trigger already
                    // skips the DISCONNECT handshake.
                    InvokeErrorOccurred(message.Body);
                    break;
                case StompCommand.Unknown:
                case StompCommand.Message:
                    return InvokeReceived(message);
                case StompCommand.Connected:
                    break;
                case StompCommand.Receipt:
                    var receiptId = ((StompReceiptFrame)message).ReceiptId;
                    // A RECEIPT with a null or empty id raises no delivery notice.
                    if (!String.IsNullOrEmpty(receiptId))
                    {
                        InvokeDelivered(receiptId);
                    }
                    break;
            }

            return Task.CompletedTask;
        }


        protected override void Receiving(StompFrameBase message)
        {
            Log.Debug(LogContext, $"ConnectionId {ConnectionId}: Frame '{message.Command}' received");
            base.Receiving(message);
        }

        /// <summary>
        /// Returning false drops the message. In Auto mode every frame passes, and so does any
        /// non-MESSAGE frame. A MESSAGE with no ack header passes unacknowledged with a warning.
        /// Once stop is called, the message is dropped without acknowledgement. Otherwise an ack id
        /// already in the history is acknowledged again but dropped, and a new id is recorded,
        /// acknowledged and kept.
        /// </summary>
        protected override bool Validate(StompFrameBase message)
        {
            var ackMode = _settings.ClientAckMode;

            if (ackMode == StompAcknowledgeMode.Auto)
            {
                return true;
            }

            if (message.Command != StompCommand.Message)
            {
                return true;
            }

            if (!message.Headers.TryGetValue("ack", out string ack))
            {
                Log.Warn(LogContext, $"ConnectionId {ConnectionId}: Acknowledge per message is enabled, but message frame does not contain 'ack' header. Skipping acknowledge.");
                return true;
            }

            if (StopCalled)
            {
                Log.Warn(LogContext, $"ConnectionId {ConnectionId}: Protocol stop called. Cancelling processing of message with ack = {ack}.");
                return false;
            }

            // The history is passed in from outside, so repeats are caught for any code sharing
            // the same history object.
            var contains = _messageHistory.Contains(ack);

            if (contains)
            {
                Log.Warn(LogContext, $"ConnectionId {ConnectionId}: Message with ack = {ack} was already acknowledged before or it was timed out/cancelled before.");
            }
            else
            {
                _messageHistory.Add(ack);
            }

            // Duplicates are acknowledged too, so the server can stop redelivering them. This
            // relies on BeforeStart having created the sender for any non-Auto mode.
            _ackSender.AcknowledgeMessage(ack);

            return !contains;
        }

        protected override Task BeforeStart()
        {
            if (_settings.ClientAckMode != StompAcknowledgeMode.Auto)
            {
                // The sender gets the subscription id and this protocol instance, so its
                // acknowledgements go out on this connection.
                _ackSender = new StompAcknowledgeSender(this, LogContext, _subscriptionId, ConnectionId, _settings.ClientAckMode);
                _ackSender.Start();
            }

            return base.BeforeStart();
        }

        protected override async Task AfterStop(bool graceful)
        {
            if (_ackSender != null)
            {
                // The ack sender is stopped before the base stop logic runs.
                await _ackSender.Stop().ConfigureAwait(false);
            }

            await base.AfterStop(graceful).ConfigureAwait(false);
        }
    }
}
