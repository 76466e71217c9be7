/*
 * Queues outgoing messages as delivery tasks and drains them in one background loop that sends
 * each over a connection fetched on demand. Start reloads undelivered tasks from the delivery
 * manager and runs the loop under a token linked to a stop source and a connection-change source.
 * Send, Resume, Stop and HandleConnectionChange signal a shared event to wake the loop. Suspend
 * pauses queued sending, and rejected messages collect in a separate queue that Resume puts ahead
 * of the main one. Pass-through messages skip the queue, get a generated id, and are tracked so
 * their confirmations are not passed to the delivery manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Delivery;
using Nucleus.Logging;
using Nucleus.Types;

namespace Nucleus
{
    /// <summary>
    /// Every change to either queue happens under _syncRoot, since Send, HandleReject and Resume
    /// can be called while the send loop is dequeuing.
    /// </summary>
    internal class MessageSender<TPayload>
    {
        private static readonly Logger Log = LogManager.GetLogger(nameof(MessageSender<TPayload>));

        private readonly IDeliveryObserver _observer;
        private readonly Func<Task<IConnection<Message<TPayload>>>> _getConnection;
        private readonly IDeliveryManager<TPayload> _deliveryManager;
        private readonly LogContext _logContext;
        /// <summary>
        /// Created unsignalled; Set wakes the loop wherever it waits in WaitAsync, which takes no
        /// cancellation token.
        /// </summary>
        private readonly AsyncAutoResetEvent _waitHandle = new AsyncAutoResetEvent(false);
        private readonly Queue<DeliveryTask<TPayload>> _deliveryQueue;
        /// <summary>
        /// Tasks for rejected messages wait here and only reach the delivery queue when Resume
        /// merges them in front of it.
        /// </summary>
        private readonly Queue<DeliveryTask<TPayload>> _rejectedQueue;

        /// <summary>
        /// Ids generated for pass-through messages whose confirmation has not yet come through
        /// ConfirmDelivery.
        /// </summary>
        internal readonly List<string> PassThroughIds = new List<string>();

        /// <summary>
        /// Cancelled by Stop; TrySendMessage also checks it to tell a stop apart from other
        /// cancellations.
        /// </summary>
        private CancellationTokenSource _stopCts;
        /// <summary>
        /// Cancelled on a connection change; Start and HandleConnectionChange replace it with a
        /// fresh source.
        /// </summary>
        private CancellationTokenSource _connectionChangedCts;
        private Task _sendLoop;
        /// <summary>
        /// While true the loop waits on the event instead of draining the queue; pass-through sends
        /// are unaffected.
        /// </summary>
        private bool _suspended;

        private readonly object _syncRoot = new object();
        private int _passThroughSerial;

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        public event Action<Exception> Terminated = e => { };

        public MessageSender(IDeliveryManager<TPayload> deliveryManager, Func<Task<IConnection<Message<TPayload>>>> getConnection, IDeliveryObserver deliveryObserver, LogContext logContext)
        {
            _getConnection = getConnection;
            _deliveryQueue = new Queue<DeliveryTask<TPayload>>();
            _rejectedQueue = new Queue<DeliveryTask<TPayload>>();
            _deliveryManager = deliveryManager;
            _observer = deliveryObserver;

            _connectionChangedCts = new CancellationTokenSource();

            _logContext = logContext;
        }

        public void Start()
        {
            // New sources on each start, because a cancelled source cannot be reset.
            _stopCts = new CancellationTokenSource();
            _connectionChangedCts = new CancellationTokenSource();

            lock (_syncRoot)
            {
                _deliveryQueue.Clear();
                // The queue is rebuilt from the manager's undelivered tasks rather than keeping
                // its current contents.
                _deliveryManager.GetUndelivered().ForEach(task => _deliveryQueue.Enqueue(task));
            }

            // Either a stop or a connection change ends the loop through this single token.
            var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(_stopCts.Token, _connectionChangedCts.Token);

            // The continuation disposes the linked source after the loop ends and, only if the
            // loop faulted, reports the inner exception to the observer and to Terminated
            // subscribers; a normal exit raises nothing.
            _sendLoop = CreateSendLoop(linkedCts.Token).ContinueWith(task =>
            {
                try { linkedCts.Dispose(); } catch { }

                if (task.IsFaulted)
                {
                    _observer.Terminated($"Message sender terminated by abnormal behavior", task.Exception?.InnerException);
                    Terminated(task.Exception?.InnerException);
                }
            });
        }

        public void Suspend()
        {
            if (_suspended)
            {
                return;
            }

            Log.Info(_logContext, $"Sending of messages was suspended, only 'pass-through' messages could be sent");
            _suspended = true;
        }

        public void Resume()
        {
            if (!_suspended)
            {
                return;
            }

            Log.Info(_logContext, $"Sending of messages was resumed");
            // Checked without the lock to skip locking when nothing was rejected, then checked
            // again inside it.
            if (_rejectedQueue.Any())
            {
                lock (_syncRoot)
                {
                    if (_rejectedQueue.Any())
                    {
                        Log.Info(_logContext, $"Rejected messages will be resent before the main delivery queue. Count: {_rejectedQueue.Count}");

                        // Queue has no insert-at-front, so both are copied into one array and
                        // re-enqueued: rejected [r1, r2] and queued [q1] become [r1, r2, q1].
                        var newQueue = new DeliveryTask<TPayload>[_rejectedQueue.Count + _deliveryQueue.Count];
                        _rejectedQueue.CopyTo(newQueue, 0);
                        _deliveryQueue.CopyTo(newQueue, _rejectedQueue.Count);
                        _rejectedQueue.Clear();
                        _deliveryQueue.Clear();
                        foreach (var task in newQueue)
                        {
                            _deliveryQueue.Enqueue(task);
                        }
                    }
                }
            }

            _suspended = false;
            // Wakes the loop, which waits on this event for as long as it is suspended.
            _waitHandle.Set();
        }

        public async Task Stop()
        {
            _stopCts?.Cancel();

            if (_sendLoop != null)
            {
                // Cancelling alone cannot free a loop blocked in WaitAsync, so it is signalled to
                // wake, see the cancelled token and exit.
                _waitHandle.Set();
                // Exceptions from the loop are swallowed so Stop always goes on to cancel and
                // clear.
                try { await _sendLoop.ConfigureAwait(false); } catch (Exception) { }
            }

            // Pending tasks are cancelled in the manager before the queued ones are dropped.
            _deliveryManager.CancelAll();

            lock (_syncRoot)
            {
                _deliveryQueue.Clear();
            }
        }

        public Task Send(Message<TPayload> message, CancellationToken cancellationToken)
        {
            // The caller gets the delivery task's own Task, which the delivery manager settles,
            // for instance through ConfirmDelivery, rather than a task that ends with the send.
            var task = _deliveryManager.CreateTask(message, cancellationToken);
            lock (_syncRoot)
            {
                _deliveryQueue.Enqueue(task);
            }
            _waitHandle.Set();
            return task.Task;
        }

        /// <summary>
        /// Sends directly on the given connection, outside the queue, so it works while suspended;
        /// completes once the connection reports delivery of this message's id, or is cancelled
        /// with the token.
        /// </summary>
        public async Task SendPassThrough(IConnection<Message<TPayload>> connection, Message<TPayload> message, CancellationToken cancellationToken)
        {
            // RunContinuationsAsynchronously keeps the code after the await from running inline
            // inside the connection's MessageDelivered handler.
            var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var serialId = PreparePassThroughMessage(message);
            var handler = CreatePassThroughHandler(serialId, tcs);

            // Subscribed before sending so a confirmation arriving right after Send is not missed.
            connection.MessageDelivered += handler;

            try
            {
                await connection.Send(message, cancellationToken).ConfigureAwait(false);
                // If the token is cancelled while waiting for confirmation, the await throws a
                // cancellation exception.
                using (cancellationToken.Register(() => tcs.TrySetCanceled()))
                {
                    await tcs.Task.ConfigureAwait(false);
                }
            }
            finally
            {
                // Unsubscribes on success, failure and cancellation alike, so the connection holds
                // no reference to the handler or its completion source.
                connection.MessageDelivered -= handler;
            }
        }

        private Action<IConnection<Message<TPayload>>, string> CreatePassThroughHandler(string serialId, TaskCompletionSource<bool> tcs)
        {
            return (conn, messageId) =>
            {
                Log.Debug(_logContext, $"Connection {conn.ConnectionId}, messageId: {messageId}");
                // Only the id generated for this message completes it; confirmations for other
                // messages on the same connection are ignored.
                if (messageId.Equals(serialId))
                {
                    tcs.TrySetResult(true);
                }
            };
        }

        private string PreparePassThroughMessage(Message<TPayload> message)
        {
            // Ids count up per sender, for example passThrough0 then passThrough1, and overwrite
            // the message's own id.
            var serialId = $"passThrough{_passThroughSerial++}";
            message.Id = serialId;
            PassThroughIds.Add(serialId);
            return serialId;
        }

        public async void HandleConnectionChange()
        {
            if (_sendLoop == null)
            {
                return;
            }

            Log.Info(_logContext, $"Connection changed cancelling sending of current messages");
            // Cancelling ends the current send and the loop through its linked token; Set wakes
            // the loop if it is waiting.
            _connectionChangedCts.Cancel();
            _connectionChangedCts = new CancellationTokenSource();
            _waitHandle.Set();

            // Errors are swallowed here because an exception escaping an async void method cannot
            // be observed by its caller.
            try { await _sendLoop.ConfigureAwait(false); } catch (Exception) { }
        }

        public void HandleReject(Message<TPayload> message)
        {
            lock (_syncRoot)
            {
                // A message whose id is already in the delivery queue is not queued again as
                // rejected.
                if (_deliveryQueue.Any(it => it.Id == message.Id))
                {
                    return;
                }
            }

            Log.Info(_logContext, $"Message [id='{message.Id}'] -> rejected, added to send queue as rejected message, will be resent");
            // Created without a cancellation token; the task stays in the rejected queue until
            // Resume merges it.
            var task = _deliveryManager.CreateTask(message, CancellationToken.None);

            lock (_syncRoot)
            {
                _rejectedQueue.Enqueue(task);
            }
        }

        public void ConfirmDelivery(string messageId)
        {
            // Pass-through ids are consumed here, each once, so the delivery manager only receives
            // ids of queued messages.
            if (PassThroughIds.Contains(messageId))
            {
                PassThroughIds.Remove(messageId);
                return;
            }
            _deliveryManager.ConfirmDelivery(messageId);
        }

        private async Task CreateSendLoop(CancellationToken cancellationToken)
        {
            Log.Info(_logContext, $"Send loop started");
            while (!cancellationToken.IsCancellationRequested)
            {
                if (_suspended)
                {
                    // While suspended the loop only waits; each wake-up re-checks the token and
                    // the flag.
                    await _waitHandle.WaitAsync().ConfigureAwait(false);
                    continue;
                }

                // A failed send ends the whole loop; the failing task has already been dequeued.
                if (!await SendMessages(cancellationToken).ConfigureAwait(false))
                {
                    break;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // Queue drained; sleeps until Send, Resume, Stop or a connection change signals.
                await _waitHandle.WaitAsync().ConfigureAwait(false);
            }
            Log.Info(_logContext, $"Send loop stopped");
        }

        private async Task<bool> SendMessages(CancellationToken cancellationToken)
        {
            while (true)
            {
                DeliveryTask<TPayload> task;
                lock (_syncRoot)
                {
                    // The lock covers only the dequeue, so Send and HandleReject are not blocked
                    // during the await below.
                    if (_deliveryQueue.Count == 0)
                    {
                        return true;
                    }
                    task = _deliveryQueue.Dequeue();
                }

                if (!await TrySendMessage(task, cancellationToken).ConfigureAwait(false))
                {
                    return false;
                }
            }
        }

        private async Task<bool> TrySendMessage(DeliveryTask<TPayload> task, CancellationToken cancellationToken)
        {
            var message = task.Message;
            try
            {
                // Fetched for each message, so every send uses whatever connection the factory
                // returns at that moment.
                var connection = await _getConnection().ConfigureAwait(false);
                await connection.Send(message, cancellationToken).ConfigureAwait(false);
                // Without guaranteed delivery a completed send counts as delivered; otherwise
                // confirmation arrives later through ConfirmDelivery.
                if (!_deliveryManager.DeliveryStrategy.IsGuaranteed)
                {
                    _deliveryManager.ConfirmDelivery(task.Id);
                }
            }
            catch (InvalidOperationException e)
            {
                // Treated as no established connection; returning false ends the loop.
                Log.Warn(_logContext, $"Message [id='{message.Id}] send failed. Connection not established", e);
                return false;
            }
            catch (OperationCanceledException e)
            {
                // The cause is told apart only for logging; every cancellation ends the loop.
                if (_stopCts.IsCancellationRequested)
                {
                    Log.Info(_logContext, $"Message [id='{message.Id}'] send cancelled by stop invocation");
                    return false;
                }

                if (_connectionChangedCts.IsCancellationRequested)
                {
                    Log.Info(_logContext, $"Message [id='{message.Id}] send cancelled because of network connection loss");
                    return false;
                }

                Log.Info(_logContext, $"Message [id='{message.Id}'] send cancelled. Unhandled behavior", e);
                return false;
            }
            catch (CommunicationException e)
            {
                // Also catches NoNetworkConnectionException, which derives from
                // CommunicationException.
                Log.Warn(_logContext, $"Message [id='{message.Id}] send failed because of communication failure", e);
                return false;
            }
            catch (Exception e)
            {
                Log.Warn(_logContext, $"Message [id='{message.Id}] send failed. Unhandled behavior", e);
                return false;
            }
            return true;
        }
    }
}
