/*
 * Buffers raw messages that a subclass pushes through OnMessageReceived and passes each one to
 * every current subscriber handler. A long-running loop takes messages from the queue and runs the
 * handlers on the primary task factory. A message that no handler reports as handled (returns
 * true) is parked in an unhandled queue, so a later Subscribe can replay all of it, only its
 * newest entry, or none. The first Subscribe runs the subclass's Initialize and starts the loop,
 * and other callers wait for that to finish. One lock guards both message queues and another
 * guards the subscriber set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using XLog;

namespace Messaging
{
    public abstract class RawMessengerBase<TRawMessage> : IRawMessenger<TRawMessage>
    {
        /// <summary>
        /// Includes the type argument's name, for example "RawMessengerBase&lt;String&gt;" when
        /// TRawMessage is string, and is used for the logger name and the ObjectDisposedException
        /// message.
        /// </summary>
        private static readonly string ClassName = "RawMessengerBase<" + typeof(TRawMessage).Name + ">";
        private static readonly Logger Log = LogManager.Default.GetLogger(ClassName);

        private struct MessageQueueItem
        {
            public readonly TRawMessage RawMessage;

            public MessageQueueItem(TRawMessage rawMessage)
            {
                RawMessage = rawMessage;
            }
        }

        private Task _loopTask;
        private bool _disposed;
        private readonly AmbientTaskFactory<Task<bool>> _ambientTaskFactory;
        private CancellationTokenSource _messageLoopCancellationTokenSource;
        /// <summary>
        /// Used as a flag through Interlocked.CompareExchange: 0 until the first Subscribe claims
        /// initialization, 1 afterwards.
        /// </summary>
        private volatile int _initializeWasCalled = 0;
        /// <summary>
        /// Counts queued incoming messages: it starts at 0, gets one Release per enqueue and one
        /// wait per dequeue, so the loop dequeues only when an item exists.
        /// </summary>
        private readonly SemaphoreSlim _messageQueueSemaphore = new SemaphoreSlim(0);
        private readonly Queue<MessageQueueItem> _messageQueue = new Queue<MessageQueueItem>();
        /// <summary>
        /// Guards both _messageQueue and _unhandledMessages.
        /// </summary>
        private readonly SemaphoreSlim _unhandledMessageQueueLock = new SemaphoreSlim(1, 1);
        private readonly SemaphoreSlim _subscriptionsLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// A set, so subscribing an equal delegate twice stores it once; delegate equality compares
        /// target and method, so Unsubscribe can pass an equal delegate rather than the same
        /// instance.
        /// </summary>
        private readonly HashSet<Func<TRawMessage, Task<bool>>> _subscriptions = new HashSet<Func<TRawMessage, Task<bool>>>();
        /// <summary>
        /// Not readonly because Subscribe replaces it with the queue left after replay.
        /// </summary>
        private Queue<MessageQueueItem> _unhandledMessages = new Queue<MessageQueueItem>();
        private readonly TaskCompletionSource<bool> _initializedTcs = new TaskCompletionSource<bool>();

        /// <summary>
        /// Starts with an empty delegate so the loop can raise it without a null check.
        /// </summary>
        [NotNull]
        public event Action<Exception, TRawMessage> UnhandledExceptionOccured = delegate { };

        protected RawMessengerBase(AmbientTaskFactory<Task<bool>> ambientTaskFactory)
        {
            _ambientTaskFactory = ambientTaskFactory;
        }

        /// <summary>
        /// Completes once the first Subscribe has run Initialize and started the loop, or faults
        /// with Initialize's exception.
        /// </summary>
        private Task Initialized => _initializedTcs.Task;
        private TaskFactory<Task<bool>> TaskFactoryForMessageHandlers => _ambientTaskFactory.PrimaryTaskFactory;
        private TaskFactory UtilityTaskFactory => _ambientTaskFactory.UtilityTaskFactory;

        public async Task<RawSubscriptionToken<TRawMessage>> Subscribe(Func<TRawMessage, Task<bool>> asyncHandler, MessageReplayMode replayMode)
        {
            CheckDisposed();
            // Only the first Subscribe call runs Initialize and starts the loop; concurrent
            // callers wait on Initialized below. If Initialize throws, the completion source
            // carries that exception, so every later Subscribe fails with it.
            if (Interlocked.CompareExchange(ref _initializeWasCalled, 1, 0) == 0)
            {
                Log.Info(Logging.Category, "Initializing");
                try
                {
                    await Initialize();
                    StartMessageLoop();
                }
                catch (Exception exc)
                {
                    _initializedTcs.SetException(exc);
                    throw;
                }
                _initializedTcs.SetResult(true);
            }
            await Initialized;

            Log.Info(Logging.Category, "Making new subscription to websocket messages, subscriber: " + asyncHandler.Target?.GetType().Name);

            // While this lock is held, OnMessageReceived cannot enqueue, the loop cannot dequeue,
            // and HandleMessage cannot park messages, so the replay and the registration happen as
            // one step relative to them.
            using(await SemaphoreUtils.LockAsync(_unhandledMessageQueueLock))
            {
                Queue<MessageQueueItem> newUnhandledMessages;
                switch (replayMode)
                {
                    case MessageReplayMode.ReplayAll:
                        Log.Info(Logging.Category, "Replaying all messages of the type");
                        // Each parked message is offered to the new handler in turn, awaiting each
                        // one; the messages it returns false for are kept in their original order.
                        newUnhandledMessages = new Queue<MessageQueueItem>(_unhandledMessages.Count);
                        foreach (var unhandledMessage in _unhandledMessages)
                        {
                            if (!await TryHandleUnhandledMessageAsync(asyncHandler, unhandledMessage))
                            {
                                newUnhandledMessages.Enqueue(unhandledMessage);
                            }
                        }
                        break;
                    case MessageReplayMode.ReplayLast:
                        Log.Info(Logging.Category, "Replaying last message");
                        newUnhandledMessages = new Queue<MessageQueueItem>(_unhandledMessages.Count);
                        // With 3 parked messages, the first 2 are moved across unchanged and only
                        // the third is offered; if the handler returns false it goes back at the
                        // end, so the order is kept. With an empty queue the count is -1, the for
                        // loop does not run and the Count check skips the offer.
                        var olderMessagesCount = _unhandledMessages.Count - 1;
                        for (var i = 0; i < olderMessagesCount; i++)
                        {
                            newUnhandledMessages.Enqueue(_unhandledMessages.Dequeue());
                        }
                        if (_unhandledMessages.Count > 0)
                        {
                            var unhandledMessage = _unhandledMessages.Dequeue();
                            if (!await TryHandleUnhandledMessageAsync(asyncHandler, unhandledMessage))
                            {
                                newUnhandledMessages.Enqueue(unhandledMessage);
                            }
                        }
                        break;
                    case MessageReplayMode.NoReplay:
                        Log.Info(Logging.Category, "No replay");
                        newUnhandledMessages = _unhandledMessages;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(replayMode), replayMode, null);
                }
                _unhandledMessages = newUnhandledMessages;
                using(await SemaphoreUtils.LockAsync(_subscriptionsLock))
                {
                    // The handler is added only after replay, so the loop's HandleMessage includes
                    // it only from the next snapshot onward.
                    _subscriptions.Add(asyncHandler);
                }
            }
            return new RawSubscriptionToken<TRawMessage>(this, asyncHandler);
        }

        /// <summary>
        /// Called by the subclass for each incoming message; because it is async void, it can
        /// return to the caller before the enqueue happens if the lock is busy.
        /// </summary>
        protected async void OnMessageReceived(TRawMessage rawMessage)
        {
            if (_disposed)
            {
                Log.Warn("Trying to process message when messenger is disposed. Ignoring.");
                return;
            }
            using(await SemaphoreUtils.LockAsync(_unhandledMessageQueueLock))
            {
                _messageQueue.Enqueue(new MessageQueueItem(rawMessage));
                // Released inside the lock and after the enqueue, so a waiting loop finds the item
                // when it takes the lock to dequeue.
                _messageQueueSemaphore.Release();
            }
        }

        public void Unsubscribe(Func<TRawMessage, Task<bool>> asyncHandler)
        {
            CheckDisposed();
            Log.Info(Logging.Category, "Unsubscribing " + asyncHandler.Target?.GetType().Name + "." + asyncHandler.GetMethodInfo().Name);

            // A synchronous lock that blocks the calling thread while HandleMessage or Subscribe
            // holds the subscriber lock.
            using(SemaphoreUtils.Lock(_subscriptionsLock))
            {
                var wasSubscribed = _subscriptions.Remove(asyncHandler);
                if (!wasSubscribed)
                {
                    Log.Warn(Logging.Category, "Unsubscribing handler that wasn't subscribed");
                }
            }
        }

        public void StartMessageLoop()
        {
            // Starts the loop only while _loopTask is null; StopMessageLoop clears it, so the loop
            // can be started again after a stop.
            if (_loopTask == null)
            {
                _messageLoopCancellationTokenSource = new CancellationTokenSource();
                _loopTask = UtilityTaskFactory.StartNew(() => MessageLoop(_messageLoopCancellationTokenSource.Token), TaskCreationOptions.LongRunning);
            }
            else
            {
                Log.Warn(Logging.Category, "Message loop already started");
            }
        }

        public async Task StopMessageLoop()
        {
            Log.Info(Logging.Category, "Stopping message loop");
            if (_messageLoopCancellationTokenSource != null)
            {
                _messageLoopCancellationTokenSource.Cancel();
                _messageLoopCancellationTokenSource = null;
            }
            if (_loopTask != null)
            {
                await _loopTask;
                _loopTask = null;
            }
        }

        protected void CheckDisposed()
        {
            if(_disposed)
            {
                throw new ObjectDisposedException(ClassName);
            }
        }

        /// <summary>
        /// Starts the handler on the primary factory, and Unwrap returns the handler's own
        /// Task&lt;bool&gt;, so its result or exception appears on the returned task; HandleMessage
        /// also uses this for live messages.
        /// </summary>
        private Task<bool> TryHandleUnhandledMessageAsync(Func<TRawMessage, Task<bool>> handler, MessageQueueItem unhandledMessage)
        {
            Log.Info(Logging.Category, "Invoking handler " + handler.Target?.GetType().Name + "." + handler.GetMethodInfo().Name);
            return TaskFactoryForMessageHandlers.StartNew(() => handler(unhandledMessage.RawMessage)).Unwrap();
        }

        private void CheckUnsubscribed()
        {
        }

        private async Task MessageLoop(CancellationToken cancellationToken)
        {
            Log.Debug(Logging.Category, "Starting message loop");
            try
            {
                do
                {
                    // Declared before the try so the catch can report it; if the failure comes
                    // before the dequeue, the event receives the default RawMessage.
                    MessageQueueItem message = default(MessageQueueItem);
                    try
                    {
                        await _messageQueueSemaphore.WaitAsync(cancellationToken);
                        using(await SemaphoreUtils.LockAsync(_unhandledMessageQueueLock))
                        {
                            message = _messageQueue.Dequeue();
                        }
                        await HandleMessage(message);
                    }
                    catch (Exception exc)
                    {
                        Log.Error(Logging.Category, "Unexpected error occured", exc);
                        UnhandledExceptionOccured(exc, message.RawMessage);
                    }
                } while (!cancellationToken.IsCancellationRequested);
            }
            catch (OperationCanceledException)
            {
                // Rethrows only a cancellation that did not come from this loop's token.
                if (!cancellationToken.IsCancellationRequested)
                {
                    throw;
                }
            }
            Log.Debug(Logging.Category, "Message loop stopped");
        }
        
        /// <summary>
        /// Takes a snapshot of the handlers, starts them all at once and waits for all of them
        /// before deciding whether to park the message.
        /// </summary>
        private async Task HandleMessage(MessageQueueItem messageQueueItem)
        {
            Log.Debug(Logging.Category, $"Passing message to {_subscriptions.Count} subscribers");
            
            Task<bool>[] subscribers;
            using(await SemaphoreUtils.LockAsync(_subscriptionsLock))
            {
                // ToArray starts every handler invocation while the lock is held, so a concurrent
                // Subscribe or Unsubscribe cannot change the set during enumeration.
                subscribers = _subscriptions.Select(handler => TryHandleUnhandledMessageAsync(handler, messageQueueItem)).ToArray();
            }
            // If any handler faults, WhenAll throws, so the message is neither marked handled nor
            // parked, and the loop's catch reports it.
            await Task.WhenAll(subscribers);
            Log.Debug(Logging.Category, "Subscribers got the message");

            var wasHandled = false;
            // All tasks have finished, so awaiting each one only reads its result; handlers
            // returning false, true and false mean the message counts as handled. With no
            // subscribers the array is empty, WhenAll completes at once and the message is parked.
            for (var i = 0; i < subscribers.Length; i++)
            {
                if (await subscribers[i])
                {
                    wasHandled = true;
                }
            }

            if (wasHandled)
            {
                Log.Info(Logging.Category, "At least one of subscribers handled the message");
            }
            else
            {
                Log.Info(Logging.Category, "None of subscribers handled the message, enqueueing it for later");

                using(await SemaphoreUtils.LockAsync(_unhandledMessageQueueLock))
                {
                    // Parked messages stay here until a later Subscribe replays them.
                    _unhandledMessages.Enqueue(messageQueueItem);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Cancels the loop's token and disposes each semaphore in a continuation of a WaitAsync on
        /// it, so disposal waits until that wait is granted instead of happening at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CheckUnsubscribed();
                _messageLoopCancellationTokenSource?.Cancel();
                _messageLoopCancellationTokenSource?.Dispose();
                _unhandledMessageQueueLock.WaitAsync().ContinueWith(_ => { _unhandledMessageQueueLock.Dispose(); });
                _subscriptionsLock.WaitAsync().ContinueWith(_ => { _subscriptionsLock.Dispose(); });
                _messageQueueSemaphore.WaitAsync().ContinueWith(_ => { _messageQueueSemaphore.Dispose(); });
            }
            // Set whether or not disposing is true; afterwards Subscribe and Unsubscribe throw
            // ObjectDisposedException and OnMessageReceived drops messages.
            _disposed = true;
        }

        /// <summary>
        /// Subclass setup, run once by the first Subscribe before the loop starts; if it throws,
        /// that call and every later Subscribe fail with the same exception.
        /// </summary>
        protected abstract Task Initialize();
    }
}
