/*
 * Sends STOMP ACK frames in the background for message ids that callers queue. AcknowledgeMessage
 * adds ids to a queue under a lock and signals a wait handle. A single loop started by Start
 * drains the queue one frame at a time and then sleeps on the handle. Start must run before
 * AcknowledgeMessage, because it creates the handle that AcknowledgeMessage signals. Stop cancels
 * the loop, wakes it, and waits for it to finish.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Logging;
using Nucleus.Types;
using Stomp.Frames;

namespace Nucleus.Protocols.Stomp
{
    public class StompAcknowledgeSender
    {
        private static readonly Logger Log = LogManager.GetLogger("StompToBinaryProtocol");

        private readonly AbstractProtocol<StompFrameBase, byte[]> _protocol;
        private readonly LogContext _logContext;
        private readonly string _subscriptionId;
        private readonly string _connectionId;
        private readonly global::Stomp.StompAcknowledgeMode _acknowledgeMode;
        /// <summary>
        /// This queue holds acknowledgement ids that have not been sent yet. It is guarded by
        /// _queueLock, filled by AcknowledgeMessage and emptied only by SendAcknowledge.
        /// </summary>
        private readonly Queue<string> _queue;
        private readonly object _queueLock = new object();

        private Task _sendLoop;
        private CancellationTokenSource _stopCts;
        private AsyncAutoResetEvent _waitHandle;

        public StompAcknowledgeSender(AbstractProtocol<StompFrameBase, byte[]> protocol, LogContext logContext, string subscriptionId, string connectionId, global::Stomp.StompAcknowledgeMode acknowledgeMode)
        {
            _protocol = protocol;
            _logContext = logContext;
            _subscriptionId = subscriptionId;
            _connectionId = connectionId;
            _acknowledgeMode = acknowledgeMode;
            _queue = new Queue<string>();
        }

        /// <summary>
        /// Each call creates a fresh token source and wait handle, because Stop disposes the token
        /// source and clears it.
        /// </summary>
        public void Start()
        {
            _stopCts = new CancellationTokenSource();
            _waitHandle = new AsyncAutoResetEvent(false);
            _sendLoop = SendLoop();
        }

        public void AcknowledgeMessage(string ackMessageId)
        {
            lock (_queueLock)
            {
                // In STOMP client mode one ACK covers every earlier message, so only the newest
                // pending id is kept. For example, if ids a and b are still unsent when c arrives,
                // the queue holds only c. Clear and Enqueue run under the same lock, so the loop
                // never sees the queue empty in between.
                if (_acknowledgeMode == global::Stomp.StompAcknowledgeMode.Client)
                {
                    _queue.Clear();
                }

                _queue.Enqueue(ackMessageId);
                _waitHandle.Set();
            }
        }

        public async Task Stop()
        {
            // Returns at once if Start was never called or Stop has already run.
            if (_sendLoop == null)
            {
                return;
            }

            _stopCts.Cancel();
            // The loop may be waiting in WaitAsync, which takes no token. Without this signal it
            // would not wake up to see the cancellation, and the await below would not complete.
            _waitHandle.Set();
            // The loop is awaited before the token source is disposed, so no send still holds its
            // token.
            await _sendLoop.ConfigureAwait(false);
            _stopCts.Dispose();
            _sendLoop = null;
            _stopCts = null;
        }

        private async Task SendLoop()
        {
            while (!_stopCts.IsCancellationRequested)
            {
                // This inner loop drains the queue. The count is checked under the lock, but the
                // dequeue happens later in SendAcknowledge. That is safe because this loop is the
                // only consumer, and producers never leave the queue smaller.
                while (!_stopCts.IsCancellationRequested)
                {
                    lock (_queueLock)
                    {
                        if (_queue.Count == 0)
                        {
                            break;
                        }
                    }

                    await SendAcknowledge().ConfigureAwait(false);
                }

                // The loop sleeps here until a new id is queued or Stop signals.
                await _waitHandle.WaitAsync().ConfigureAwait(false);
            }
        }

        private async Task SendAcknowledge()
        {
            string ackId;
            lock (_queueLock)
            {
                ackId = _queue.Dequeue();
            }

            var ackFrame = new StompAckFrame {Id = ackId, SubscriptionId = _subscriptionId};
            var ackText = $"ConnectionId {_connectionId}: Acknowledging message with ack = " + ackId;

            Log.Debug(_logContext, ackText);
            try
            {
                // The stop token lets Stop cancel a send in progress, which is then logged as
                // canceled. Any other failure is logged, and the id is not queued again.
                await _protocol.Send(ackFrame, _stopCts.Token).ConfigureAwait(false);
                Log.Debug(_logContext, ackText + " successful");
            }
            catch (OperationCanceledException)
            {
                Log.Debug(_logContext, ackText + " canceled");
            }
            catch (Exception e)
            {
                Log.Error(_logContext, ackText + " failed", e);
            }
        }
    }
}
