/*
 * Protocol base whose lower layer is a channel that takes Job wrappers on its writer and yields
 * raw payloads from its reader. BeforeStart launches a background receive loop that reads payloads
 * and passes each one to OnReceived, awaiting it before the next read, so incoming messages are
 * handled in order. SendOther wraps a payload in a Job, queues it and waits for that job to
 * complete. AfterStop completes the writer, cancels the loop and waits for it to end.
 */
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Nucleus.Extensions;
using Nucleus.Logging;

namespace Nucleus.Protocols
{
    /// <inheritdoc />
    /// <summary>
    ///  Defines user typed protocol which operates over AbstractChannel typed with TChannelPayload
    /// </summary>
    public abstract class AbstractProtocolOverChannel<TMessage, TChannelPayload>
        : AbstractProtocol<TMessage, TChannelPayload>
    {
        private static readonly Logger Log = LogManager.GetLogger(nameof(AbstractProtocolOverChannel<TMessage, TChannelPayload>));

        private readonly Channel<Job<TChannelPayload>, TChannelPayload> _channel;
        private Task _receiveLoopTask;

        private readonly CancellationTokenSource _receiveTcs;

        protected AbstractProtocolOverChannel(Channel<Job<TChannelPayload>, TChannelPayload> channel, LogContext logContext, TimeSpan stopHandshakeTimeout)
            : base(logContext, stopHandshakeTimeout)
        {
            _channel = channel;

            // avoid UnobservedTaskExceptions
            _channel.Reader.Completion.AvoidUnobserved(LogContext);

            _receiveTcs = new CancellationTokenSource();

        }

        /// <summary>
        /// The loop starts before base.BeforeStart returns, so it is already reading when Start
        /// moves on to StartHandshake.
        /// </summary>
        protected override Task BeforeStart()
        {
            // prepare to receive messages
            _receiveLoopTask = ReceiveLoop();

            return base.BeforeStart();
        }

        /// <inheritdoc />
        protected override async Task AfterStop(bool graceful)
        {
            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Protocol stopping");

            if (_channel != null)
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: Completing out channel");

                _channel.Writer.TryComplete();
            }

            if (_receiveLoopTask != null)
            {
                /// Receive task of this channel instance will not used anymore.
                /// New channel instance must be created in this case.
                _receiveTcs.Cancel();
                // Waiting here means Stop completes only after any OnReceived call in progress has
                // finished.
                await _receiveLoopTask.ConfigureAwait(false);
            }

            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Protocol stopped");
        }

        /// <inheritdoc />
        protected override async Task SendOther(TChannelPayload message, CancellationToken cancellationToken)
        {
            var job = new Job<TChannelPayload>(message, cancellationToken);

            await _channel.Writer.WritePayloadAsync(job, LogContext, cancellationToken).ConfigureAwait(false);

            Log.Debug(LogContext, $"ConnectionId {ConnectionId}: Message was written to channel");

            // Send returns only after the job's Completion task finishes. If that task faults or
            // is cancelled, the exception surfaces from Send.
            await job.Completion.ConfigureAwait(false);
        }

        private async Task ReceiveLoop()
        {
            Log.Info(LogContext, $"ConnectionId {ConnectionId}: Receive loop started");

            try
            {
                // Returns false once the channel is completed and drained, which ends the loop.
                // Cancelling _receiveTcs throws OperationCanceledException instead.
                while (await _channel.Reader.WaitToReadAsync(_receiveTcs.Token).ConfigureAwait(false))
                {
                    if (_channel.Reader.TryRead(out TChannelPayload message))
                    {
                        // Awaited before the next read, so a slow Received handler delays every
                        // later message.
                        await OnReceived(message).ConfigureAwait(false);
                        continue;
                    }

                    // TryRead can still fail after WaitToReadAsync returned true if the item was
                    // taken first. The loop then simply waits again.
                    Log.Warn(LogContext, $"ConnectionId {ConnectionId}: Could not read message from channel");
                }

                // Awaiting Completion after a normal end rethrows the error if the channel
                // completed with one.
                await _channel.Reader.Completion.ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: Receive loop canceled");
            }
            catch (Exception e)
            {
                // Any other failure, including one thrown from OnReceived, completes the writer
                // and is only logged, so the loop task itself ends without an exception.
                _channel.Writer.TryComplete();
                Log.Error(LogContext, $"ConnectionId {ConnectionId}: Error receiving message", e);
            }
            finally
            {
                Log.Info(LogContext, $"ConnectionId {ConnectionId}: Receive loop stopped");
            }
        }
    }
}
