/*
 * Base for a protocol that turns user messages of one type into lower-level messages of another
 * type and back. Send encodes the message, hands it to the subclass's SendOther and beats the send
 * heartbeat. Each incoming lower-level message enters through OnReceived, which beats the receive
 * heartbeat, decodes and validates it, offers it to WaitFor handlers and only then raises
 * Received. Start sets ConnectionId, then runs BeforeStart and StartHandshake. Stop cancels the
 * start handshake, stops the heartbeats, optionally runs a time-limited StopHandshake and ends
 * with AfterStop. Subclasses plug in through the virtual hooks and the abstract Encode, Decode and
 * SendOther.
 */
using System;
using System.Buffers;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Extensions;
using Nucleus.Logging;

namespace Nucleus.Protocols
{
    /// <summary>
    /// Defines {TMessage} typed protocol which operates {TOtherMessage} typed messages
    /// </summary>
    /// <typeparam name="TMessage">User message type</typeparam>
    /// <typeparam name="TOtherMessage">Subordinated message type</typeparam>
    public abstract class AbstractProtocol<TMessage, TOtherMessage>
        : IProtocol<TMessage>
    {
        public event Func<TMessage, Task> Received;

        /// <inheritdoc />
        public event Action<string> Delivered = e => { };

        /// <inheritdoc />
        public event Action<string> ErrorOccurred = e => { };

        /// <inheritdoc />
        public event Action HeartbeatLost = () => { };

        /// <summary>
        /// Like the three events above, this one starts with an empty handler, so the Invoke
        /// methods below can raise it with no null check even when nobody has subscribed.
        /// </summary>
        public event Action HeartbeatRestored = () => { };

        /// <summary>
        /// Start sets this before any hook runs, so handshakes, heartbeat setup and log lines all
        /// see it.
        /// </summary>
        protected string ConnectionId { get; private set; }

        /// <summary>
        /// Set at the start of Stop and never cleared.
        /// </summary>
        protected bool StopCalled { get; private set; }

        /// <inheritdoc />
        public async Task Start(string connectionId)
        {
            ConnectionId = connectionId;

            // BeforeStart runs before the handshake so a subclass can already be receiving (the
            // channel subclass starts its receive loop here) when the handshake sends and waits
            // for replies.
            await BeforeStart().ConfigureAwait(false);

            // This token is cancelled by Stop, so a Stop issued during the handshake cuts it
            // short.
            await StartHandshake(_startHandshakeCts.Token).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task Send(TMessage message, CancellationToken cancellationToken)
        {
            var otherMessage = Encode(message);

            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Sending message");

            await SendOther(otherMessage, cancellationToken).ConfigureAwait(false);

            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Message sent");

            // Every send counts as a beat, so Lost fires only after nothing was sent for the whole
            // send threshold. The field is null when no send heartbeat was set up.
            _sendHeartbeat?.Beat();

            OnSent(message);
        }

        private static readonly Logger Log = LogManager.GetLogger(nameof(AbstractProtocol<TMessage, TOtherMessage>));
        private readonly TimeSpan _stopHandshakeTimeout;

        protected readonly LogContext LogContext;

        /// <summary>
        /// Both heartbeats stay null until SetupHeartbeat creates them with a positive interval, so
        /// every use goes through a null check.
        /// </summary>
        private Heartbeat _receiveHeartbeat;
        private Heartbeat _sendHeartbeat;
        private readonly CancellationTokenSource _startHandshakeCts = new CancellationTokenSource();
        /// <summary>
        /// Stop arms this token with CancelAfter(_stopHandshakeTimeout) to bound a graceful
        /// StopHandshake.
        /// </summary>
        private readonly CancellationTokenSource _stopHandshakeCts = new CancellationTokenSource();

        /// <summary>
        /// Private pre-dispatch event used only by WaitFor. A handler that sets Handled keeps the
        /// message from reaching Received.
        /// </summary>
        private event Action<MessageReceivedArgs<TMessage>> InternalReceived = e => { };

        protected AbstractProtocol(LogContext logContext, TimeSpan stopHandshakeTimeout)
        {
            _stopHandshakeTimeout = stopHandshakeTimeout;
            LogContext = logContext;
        }

        /// <summary>
        /// Resolves with the first received message that satisfies match, or ends as cancelled
        /// through the token. The handler is attached before the first await, so a message that
        /// arrives right after the call is still seen. The finally block removes the handler on
        /// both outcomes.
        /// </summary>
        protected async Task<TMessage> WaitFor(Func<TMessage, bool> match, CancellationToken cancellationToken)
        {
            // RunContinuationsAsynchronously stops the waiting caller's continuation from running
            // inline inside OnReceived, on the receive path, before the handler returns.
            var tcs = new TaskCompletionSource<TMessage>(TaskCreationOptions.RunContinuationsAsynchronously);

            // If the token is already cancelled, Register runs the callback at once, and the await
            // below throws.
            IDisposable registration = cancellationToken.Register(() =>
            {
                tcs.TrySetCanceled();
            });

            void Handler(MessageReceivedArgs<TMessage> e)
            {
                if (!match(e.Message))
                {
                    return;
                }

                // Marking the message Handled stops OnReceived from also raising Received for a
                // reply that a waiter has consumed.
                e.Handled = true;
                registration.Dispose();
                tcs.TrySetResult(e.Message);
            }

            InternalReceived += Handler;

            try
            {
                return await tcs.Task.ConfigureAwait(false);
            }
            finally
            {
                InternalReceived -= Handler;
            }
        }

        /// <summary>
        /// The wait starts before Send, so a reply that arrives while Send is still running is not
        /// missed. If Send throws, exceptionCts cancels the pending wait through the linked token,
        /// which detaches its handler.
        /// </summary>
        protected async Task<TMessage> SendAndWaitFor(TMessage message, Func<TMessage, bool> match, CancellationToken cancellationToken)
        {
            using (var exceptionCts = new CancellationTokenSource())
            using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, exceptionCts.Token))
            {
                Task<TMessage> waitTask = WaitFor(match, linkedCts.Token);

                try
                {
                    // Send gets only the caller's token. exceptionCts is linked in only for the
                    // wait.
                    await Send(message, cancellationToken).ConfigureAwait(false);
                }
                catch
                {
                    exceptionCts.Cancel();
                    throw;
                }

                return await waitTask.ConfigureAwait(false);
            }
        }

        /// <summary>
        /// A zero or negative interval turns that side off. The receive threshold is
        /// receiveIntervalMs as given. The send threshold is scaled by tolerance: sendIntervalMs
        /// 10000 with tolerance 0.8 gives 8000ms of allowed send silence. checkInterval sets how
        /// often each heartbeat polls.
        /// </summary>
        protected void SetupHeartbeat(int receiveIntervalMs, int sendIntervalMs, float tolerance, TimeSpan checkInterval)
        {
            if (receiveIntervalMs > 0)
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: Setting up receive heartbeat with threshold {receiveIntervalMs}ms");

                _receiveHeartbeat = new Heartbeat(TimeSpan.FromMilliseconds(receiveIntervalMs), checkInterval, "RECEIVE", LogContext);
                _receiveHeartbeat.Lost += OnReceiveHeartbeatLost;
                _receiveHeartbeat.Restored += OnReceiveHeartbeatRestored;

                _receiveHeartbeat.Start();
            }
            else
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: No receive heartbeat is set up");
            }

            if (sendIntervalMs > 0)
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: Setting up send heartbeat with threshold {sendIntervalMs}ms");

                _sendHeartbeat = new Heartbeat(TimeSpan.FromMilliseconds(sendIntervalMs * tolerance), checkInterval, "SEND", LogContext);
                _sendHeartbeat.Lost += OnSendHeartbeatLost;

                _sendHeartbeat.Start();
            }
            else
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: No send heartbeat is set up");
            }
        }

        /// <summary>
        /// Handlers are detached before each Stop, so a heartbeat being shut down no longer calls
        /// back into the protocol.
        /// </summary>
        private void StopHeartbeat()
        {
            if (_receiveHeartbeat != null)
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: Stopping receive heartbeat");
                _receiveHeartbeat.Lost -= OnReceiveHeartbeatLost;
                _receiveHeartbeat.Restored -= OnReceiveHeartbeatRestored;

                _receiveHeartbeat.Stop();
            }

            if (_sendHeartbeat != null)
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: Stopping send heartbeat");
                _sendHeartbeat.Lost -= OnSendHeartbeatLost;

                _sendHeartbeat.Stop();
            }
        }

        /// <inheritdoc />
        public async Task Stop(bool graceful)
        {
            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Stop(graceful = {graceful}) called");

            StopCalled = true;

            // Cuts short a StartHandshake that is still in progress.
            _startHandshakeCts.Cancel();

            // Heartbeats stop before the stop handshake, so silence during shutdown raises no
            // HeartbeatLost.
            StopHeartbeat();

            BeforeStop(graceful);

            // A non-graceful stop skips the handshake and goes straight to AfterStop.
            if (graceful)
            {
                _stopHandshakeCts.CancelAfter(_stopHandshakeTimeout);
                try
                {
                    // Exceptions from the handshake are logged, not rethrown, so AfterStop below
                    // always runs. A timeout cancellation is logged as a warning and any other
                    // failure as an error.
                    await StopHandshake(_stopHandshakeCts.Token).ConfigureAwait(false);
                }
                catch (OperationCanceledException e)
                {
                    Log.Warn(LogContext, $"ConnectionId {ConnectionId}: Stop handshake canceled", e);
                }
                catch (Exception e)
                {
                    Log.Error(LogContext, $"ConnectionId {ConnectionId}: Stop handshake failed", e);
                }
            }

            await AfterStop(graceful).ConfigureAwait(false);
        }

        /// <summary>
        /// Lets outside code count activity as received traffic. It beats the receive heartbeat, if
        /// there is one, then calls the OnTriggerReceiveHeartbeat hook, which a layered protocol
        /// uses to pass the beat down.
        /// </summary>
        public void TriggerReceiveHeartbeat()
        {
            _receiveHeartbeat?.Beat();

            OnTriggerReceiveHeartbeat();
        }

        /// <summary>
        /// Lifecycle hooks in call order: Start runs BeforeStart and then StartHandshake; Stop runs
        /// BeforeStop, then StopHandshake only when graceful, then AfterStop.
        /// </summary>
        protected virtual Task BeforeStart() => Task.CompletedTask;
        protected virtual Task StartHandshake(CancellationToken cancellationToken) => Task.CompletedTask;
        protected virtual void BeforeStop(bool graceful) { }
        protected virtual Task StopHandshake(CancellationToken cancellationToken) => Task.CompletedTask;
        protected virtual Task AfterStop(bool graceful) => Task.CompletedTask;

        protected virtual void OnTriggerReceiveHeartbeat() { }

        protected virtual void OnSent(TMessage message) { }

        /// <summary>
        /// Observation hooks that OnReceived calls before and after decoding. They cannot stop the
        /// message.
        /// </summary>
        protected virtual void Receiving(TOtherMessage message) { }
        protected virtual void Receiving(TMessage message) { }

        /// <summary>
        /// Returning false drops the decoded message: neither WaitFor handlers nor Received see it,
        /// though the receive heartbeat has already beaten.
        /// </summary>
        protected virtual bool Validate(TMessage message) => true;

        /// <summary>
        /// Entry point for each incoming lower-level message. The heartbeat beats before decoding,
        /// so even a message that fails validation keeps the connection counted as alive.
        /// </summary>
        protected Task OnReceived(TOtherMessage otherMessage)
        {
            Log.Debug(LogContext, $"ConnectionId {ConnectionId}: OnReceived routine started.");

            _receiveHeartbeat?.Beat();

            Receiving(otherMessage);

            var message = Decode(otherMessage);

            Receiving(message);

            if (!Validate(message))
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: Validate returned 'false'. Skip raising 'Received' event.");

                return Task.CompletedTask;
            }

            var args = new MessageReceivedArgs<TMessage>(message);

            // Runs every WaitFor handler attached at this moment. Each handler whose predicate
            // matches sets Handled, so two waiters matching the same message both complete.
            InternalReceived(args);

            if (args.Handled)
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: Message handled via 'InternalReceived' event. Skip raising 'Received' event.");

                return Task.CompletedTask;
            }

            return OnReceived(message);
        }

        /// <summary>
        /// Override point for the final delivery step. The default raises Received.
        /// </summary>
        protected virtual Task OnReceived(TMessage message) => InvokeReceived(message);

        protected Task InvokeReceived(TMessage message)
        {
            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Raising 'Received' event.");

            return Received.InvokeAsync(message);
        }

        protected void InvokeDelivered(string messageId)
        {
            Delivered(messageId);
        }

        protected void InvokeErrorOccurred(string errorMessage)
        {
            ErrorOccurred(errorMessage);
        }

        protected void InvokeHeartbeatLost()
        {
            HeartbeatLost();
        }

        protected void InvokeHeartbeatRestored()
        {
            HeartbeatRestored();
        }

        /// <summary>
        /// Called when nothing was sent within the send threshold. The send heartbeat restarts only
        /// after this task completes without an exception.
        /// </summary>
        protected virtual Task HandleSendHeartbeatLost() => Task.CompletedTask;

        /// <summary>
        /// Send uses Encode and OnReceived uses Decode. SendOther carries the encoded message to
        /// the lower layer.
        /// </summary>
        protected abstract TOtherMessage Encode(TMessage message);
        protected abstract TMessage Decode(TOtherMessage message);

        protected abstract Task SendOther(TOtherMessage message, CancellationToken cancellationToken);

        /// <summary>
        /// Restarts the heartbeat before reporting the loss. Because Start resets the beat time,
        /// HeartbeatLost repeats once per threshold while nothing arrives, and the first later Beat
        /// raises Restored once.
        /// </summary>
        private void OnReceiveHeartbeatLost()
        {
            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Receive heartbeat lost");

            _receiveHeartbeat.Start();

            InvokeHeartbeatLost();
        }

        private void OnReceiveHeartbeatRestored()
        {
            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Receive heartbeat restored");

            InvokeHeartbeatRestored();
        }

        /// <summary>
        /// This handler is async void because it is attached to an Action event. It catches every
        /// exception, since one escaping an async void method would reach no caller. If
        /// HandleSendHeartbeatLost fails, the send heartbeat is not restarted.
        /// </summary>
        private async void OnSendHeartbeatLost()
        {
            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Send heartbeat lost");

            try
            {
                await HandleSendHeartbeatLost().ConfigureAwait(false);

                _sendHeartbeat.Start();

                Log.Info(LogContext, $"ConnectionId {ConnectionId}: Send heartbeat restarted");
            }
            catch (Exception e)
            {
                Log.Error(LogContext, $"ConnectionId {ConnectionId}: Send heartbeat failed", e);
            }
        }
    }
}
