/*
 * Protocol layered on another IProtocol: its lower-level messages are sent and received through
 * that inner protocol, whose start and stop it drives. BeforeStart subscribes to the inner
 * protocol and then starts it with the same ConnectionId. AfterStop unsubscribes and stops it. The
 * inner Delivered, ErrorOccurred and heartbeat events are re-raised as this protocol's own.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Logging;

namespace Nucleus.Protocols
{
    /// <inheritdoc />
    /// <summary>
    /// Defines {TMessage} typed protocol which operates {TOtherMessage} typed messages (and does not require {TChannelPayload} such as AbstractProtocol)
    /// </summary>
    public abstract class AbstractSubProtocol<TMessage, TOtherMessage> :
        AbstractProtocol<TMessage, TOtherMessage>
    {
        protected AbstractSubProtocol(IProtocol<TOtherMessage> protocol, LogContext logContext, TimeSpan stopHandshakeTimeout)
            : base(logContext, stopHandshakeTimeout)
        {
            _protocol = protocol;
        }

        protected override async Task BeforeStart()
        {
            await base.BeforeStart().ConfigureAwait(false);

            // Inner Received feeds the TOtherMessage overload of OnReceived, so inner messages
            // pass through this layer's Decode and Validate. Subscribing before the inner Start
            // means no early message is missed.
            _protocol.Received += OnReceived;

            _protocol.Delivered += InvokeDelivered;
            _protocol.ErrorOccurred += InvokeErrorOccurred;

            _protocol.HeartbeatLost += InvokeHeartbeatLost;
            _protocol.HeartbeatRestored += InvokeHeartbeatRestored;

            await _protocol.Start(ConnectionId).ConfigureAwait(false);
        }

        protected override async Task SendOther(TOtherMessage message, CancellationToken cancellationToken)
        {
            await _protocol.Send(message, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc />
        protected override async Task AfterStop(bool graceful)
        {
            _protocol.Received -= OnReceived;

            _protocol.Delivered -= InvokeDelivered;
            _protocol.ErrorOccurred -= InvokeErrorOccurred;

            _protocol.HeartbeatLost -= InvokeHeartbeatLost;
            _protocol.HeartbeatRestored -= InvokeHeartbeatRestored;

            // The inner protocol stops with the same graceful flag, after this layer's own
            // StopHandshake has already run in Stop.
            await _protocol.Stop(graceful).ConfigureAwait(false);

            await base.AfterStop(graceful).ConfigureAwait(false);
        }

        protected override void OnTriggerReceiveHeartbeat()
        {
            // Passes the beat down so the inner protocol's receive heartbeat is refreshed as well.
            _protocol.TriggerReceiveHeartbeat();

            base.OnTriggerReceiveHeartbeat();
        }

        private readonly IProtocol<TOtherMessage> _protocol;
    }
}
