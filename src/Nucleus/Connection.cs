/*
 * Drives one connection through Initial, Connecting, Connected and Disconnected, building a
 * transport and then a protocol on top of it and relaying their events to this connection's
 * subscribers. Start links the two through a pair of unbounded channels: the protocol writes
 * outgoing jobs that the transport reads, and the transport writes received bytes that the
 * protocol reads. State changes go through Interlocked on one volatile field, so Start, Stop, Send
 * and the transport's Stopped callback can race without two of them both running the Stop cleanup.
 * Start can succeed only once per instance, since nothing moves the state back to Initial.
 */
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Nucleus.Dto;
using Nucleus.Endpoint;
using Nucleus.Extensions;
using Nucleus.Logging;
using Nucleus.Protocols;
using Nucleus.Transports;

namespace Nucleus
{
    /// <inheritdoc cref="IConnection{TMessage}" />
    /// <typeparam name="TMessage">The message type.</typeparam>
    public class Connection<TMessage> : IConnection<TMessage>
    {
        private static readonly Logger Log = LogManager.GetLogger("Connection");

        /// <summary>
        /// Plain int constants rather than an enum so the state works with Interlocked; Initial is
        /// 0, the field's default, so a new connection begins there without assignment.
        /// </summary>
        private static class State
        {
            public const int Initial = 0;
            public const int Connecting = 1;
            public const int Connected = 2;
            public const int Disconnected = 3;
        }

        private readonly ITransportFactory _transportFactory;
        private readonly IProtocolFactory<TMessage, ConnectionRequest> _protocolFactory;
        private readonly LogContext _logContext;
        private volatile int _connectionState;

        private ITransport _transport;
        private IProtocol<TMessage> _protocol;

        public event Func<IConnection<TMessage>, TMessage, Task> MessageReceived;
        /// <summary>
        /// Events other than MessageReceived start with an empty delegate so they can be raised
        /// without a null check.
        /// </summary>
        public event Action<IConnection<TMessage>, string> MessageDelivered = delegate { };
        public event Action<IConnection<TMessage>> HeartbeatLost = delegate { };
        public event Action<IConnection<TMessage>> HeartbeatRestored = delegate { };
        public event Action<IConnection<TMessage>, string> ProtocolErrorOccurred = delegate { };
        public event Action<IConnection<TMessage>, TransportException> TransportStopped = delegate { };

        public Connection(ITransportFactory transportFactory, IProtocolFactory<TMessage, ConnectionRequest> protocolFactory,
            LogContext logContext)
        {
            _transportFactory = transportFactory;
            _protocolFactory = protocolFactory;
            _logContext = logContext;
        }

        /// <summary>
        /// Becomes true once the transport has started, before the protocol has started.
        /// </summary>
        public bool IsConnected => _connectionState == State.Connected;
        public string ConnectionId { get; private set; }

        public async Task Start(ConnectionRequest request, CancellationToken cancellationToken)
        {
            ConnectionId = request.ConnectionId;

            // Only the caller that moves the state from Initial to Connecting proceeds; a second
            // Start, or a Start after Stop, throws here.
            if (Interlocked.CompareExchange(ref _connectionState, State.Connecting, State.Initial) != State.Initial)
                throw new InvalidOperationException($"ConnectionId {ConnectionId}: Cannot start a connection that is not in the Initial state.");

            // Must come before CreateTransportRequest, which reads the transport's type.
            _transport = _transportFactory.CreateTransport(request.PreferredTransportType);

            var transportRequest = CreateTransportRequest(request);

			var protocolIn = Channel.CreateUnbounded<Job<byte[]>>();
			var protocolOut = Channel.CreateUnbounded<byte[]>();
			protocolIn.Reader.Completion.AvoidUnobserved(_logContext);
			protocolOut.Reader.Completion.AvoidUnobserved(_logContext);

			// Two views of the same channels: transportSide reads jobs from protocolIn and writes
			// bytes to protocolOut, while protocolSide reads bytes from protocolOut and writes
			// jobs to protocolIn.
			var transportSide = ChannelConnection.Create(protocolIn, protocolOut);
			var protocolSide = ChannelConnection.Create(protocolOut, protocolIn);

			// STEP 1: Start the transport
			await StartTransport(request, cancellationToken, transportRequest, transportSide)
				.ConfigureAwait(continueOnCapturedContext: false);

            // STEP 2: If transport is up and ready, start the protocol on top of it
            _protocol = _protocolFactory.Create(protocolSide, request);
            // The protocol is created only after the transport has started; if transport start
            // throws, no protocol exists and Stop skips it.
            await StartProtocol().ConfigureAwait(continueOnCapturedContext: false);
		}

        private TransportRequest CreateTransportRequest(ConnectionRequest request)
        {
            IConnectionEndpoint endpoint = request.Endpoint;

            var transportRequest = new TransportRequest(endpoint, request.CompressionSettings)
                .WithSubProtocol("v12.stomp")
                .WithTransportType(_transport.TransportType)
                .WithTransportsSettings(request.TransportsSettings);

            if (endpoint.HasProxy)
                transportRequest = transportRequest.WithProxy(endpoint.ProxyHost, endpoint.ProxyPort);

            return transportRequest;
        }

		private async Task StartTransport(
            ConnectionRequest request, 
            CancellationToken cancellationToken,
            TransportRequest transportRequest,
            ChannelConnection<Job<byte[]>, byte[]> transportSide)
        {
            // On cancellation or TransportException the state goes to Disconnected and the
            // exception is rethrown; exceptions of other types pass through without these steps
            // and leave the state at Connecting.
            try
            {
                await _transport.Start(
                    transportRequest, 
                    transportSide,
                    request.PreferredTransferMode, 
                    ConnectionId, 
                    cancellationToken)
                    .ConfigureAwait(continueOnCapturedContext:false);

                // Transport events are subscribed only after Start returns, so a transport that
                // stops during its own start is not reported through TransportStopped.
                SubscribeToTransportEvents();
            }
            catch (OperationCanceledException)
            {
                UnsubscribeFromTransportEvents();
                Interlocked.Exchange(ref _connectionState, State.Disconnected);
                Log.Info(_logContext, $"ConnectionId {ConnectionId}: Transport start cancelled");
                throw; // explicitly rethrow
            }
            catch (TransportException exception)
            {
                UnsubscribeFromTransportEvents();
                Interlocked.Exchange(ref _connectionState, State.Disconnected);
                Log.Error(_logContext, $"ConnectionId {ConnectionId}: Failed to start transport", exception);
                throw;
            }

            // Fails if Stop ran while the transport was starting: Stop set Disconnected, so this
            // exchange finds Disconnected instead of Connecting and throws after Stop has already
            // done its cleanup.
            if (Interlocked.CompareExchange(ref _connectionState, State.Connected, State.Connecting) != State.Connecting)
                throw new InvalidOperationException($"ConnectionId {ConnectionId}: Connection is in invalid state.");
        }

		private async Task StartProtocol()
		{
			// Subscribing before Start means errors, messages or heartbeat changes raised while
			// the protocol starts already reach this connection's handlers.
			SubscribeToProtocolEvents();

			try
			{
				await _protocol.Start(ConnectionId)
					.ConfigureAwait(continueOnCapturedContext:false);
			}
			catch (OperationCanceledException)
			{
				// A failed or cancelled protocol start tears down the whole connection: handlers
				// removed, state Disconnected, transport stopped gracefully, then the exception is
				// rethrown.
				Log.Info(_logContext, $"ConnectionId {ConnectionId}: Protocol start cancelled");
				UnsubscribeFromEvents();
				Interlocked.Exchange(ref _connectionState, State.Disconnected);
				await _transport.Stop(graceful: true)
					.ConfigureAwait(continueOnCapturedContext:false);
				throw; // explicitly rethrow
			}
			catch (ProtocolException exception)
			{
				Log.Error(_logContext, $"ConnectionId {ConnectionId}: Failed to start protocol", exception);
				UnsubscribeFromEvents();
				Interlocked.Exchange(ref _connectionState, State.Disconnected);

				await _transport.Stop(graceful: true)
					.ConfigureAwait(continueOnCapturedContext:false);
				throw;
			}
		}

		public async Task Stop(bool graceful)
        {
            // The exchange returns the previous state, so when Stop races with itself only the
            // first caller sees a live state and does the cleanup.
            int localState = Interlocked.Exchange(ref _connectionState, State.Disconnected);
            Log.Info(_logContext, $"ConnectionId {ConnectionId}: Stop(graceful = {graceful}) called");

            // Stop on a fresh connection does nothing except mark it Disconnected, which then
            // makes any later Start throw.
            if (localState == State.Initial || localState == State.Disconnected)
            {
                Log.Info(_logContext, $"ConnectionId {ConnectionId}: State value is {localState}. No need to clean up");
                return;
            }

            // Handlers are removed first so the shutdown of protocol and transport raises nothing
            // to this connection's subscribers; the protocol is stopped before the transport under
            // it.
            UnsubscribeFromEvents();

            if (_protocol != null)
                await _protocol.Stop(graceful)
                .ConfigureAwait(continueOnCapturedContext: false);

            if(_transport != null)
                await _transport.Stop(graceful)
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task Send(TMessage message, CancellationToken cancellationToken)
        {
            // Reading the volatile field once keeps the checked value and the value shown in the
            // message the same even if the state changes meanwhile.
            int localState = _connectionState; // local snapshot for guaranteed checks
            if (localState != State.Connected)
                throw new InvalidOperationException(
                    $"ConnectionId {ConnectionId}: Cannot send messages when the connection is not in the 'Connected' state, actual state value {localState}.");

            Log.Info(_logContext, $"ConnectionId {ConnectionId}: Sending {message}");
            await _protocol.Send(message, cancellationToken)
                .ConfigureAwait(continueOnCapturedContext: false);
            Log.Info(_logContext, $"ConnectionId {ConnectionId}: Sent");
        }

        private void OnProtocolErrorOccurred(string errorMessage)
        {
            ProtocolErrorOccurred(this, errorMessage);
        }

        private void OnProtocolMessageDelivered(string messageId)
        {
            MessageDelivered(this, messageId);
        }

        private async Task OnProtocolMessageReceived(TMessage message)
        {
            // Messages that arrive once the state has left Connected are dropped with a warning
            // rather than passed to MessageReceived.
            if (_connectionState != State.Connected)
            {
                Log.Warn(_logContext,
                    $"ConnectionId {ConnectionId}: Message received, but connection is not connected. Skipping raising 'MessageReceived' event");
                return;
            }

            Log.Info(_logContext, $"ConnectionId {ConnectionId}: Raising 'MessageReceived' event.");

            await MessageReceived.InvokeAsync(this, message)
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        private void OnProtocolHeartbeatLost()
        {
            Log.Warn(_logContext, $"ConnectionId {ConnectionId}: Protocol heartbeat lost");
            HeartbeatLost(this);
        }

        private void OnProtocolHeartbeatRestored()
        {
            Log.Info(_logContext, $"ConnectionId {ConnectionId}: Protocol heartbeat restored");
            HeartbeatRestored(this);
        }

        private void OnTransportReceiving()
        {
            // Any inbound activity on the transport counts as a heartbeat for the protocol.
            _protocol.TriggerReceiveHeartbeat();
        }

        /// <summary>
        /// Declared async void to fit the transport's event, so the raiser is not handed the
        /// remaining work or any exception from stopping the protocol.
        /// </summary>
        private async void OnTransportStopped(TransportException exception)
        {
            // Unlike Stop this sets Disconnected unconditionally and stops only the protocol,
            // non-gracefully, not the transport; subscribers hear TransportStopped last, after the
            // protocol has stopped.
            Interlocked.Exchange(ref _connectionState, State.Disconnected);

            Log.Error(_logContext, $"ConnectionId {ConnectionId}: Transport stopped", exception);

            UnsubscribeFromEvents();

            if (_protocol != null)
                await _protocol.Stop(false)
                    .ConfigureAwait(continueOnCapturedContext: false);

            TransportStopped(this, exception);
        }

        private void UnsubscribeFromEvents()
        {
            UnsubscribeFromTransportEvents();
            UnsubscribeFromProtocolEvents();
        }

        private void SubscribeToProtocolEvents()
        {
            // Subscribing requires the object to exist and throws otherwise, whereas the
            // unsubscribe methods return quietly on null so every failure path can call them
            // whether or not that stage was reached.
            if (_protocol == null)
                throw new InvalidOperationException(
                    $"Connection {ConnectionId}: Protocol not instantiated, can't add listeners");

            _protocol.ErrorOccurred += OnProtocolErrorOccurred;
            _protocol.Delivered += OnProtocolMessageDelivered;
            _protocol.Received += OnProtocolMessageReceived;
            _protocol.HeartbeatLost += OnProtocolHeartbeatLost;
            _protocol.HeartbeatRestored += OnProtocolHeartbeatRestored;
        }

        private void SubscribeToTransportEvents()
        {
            if (_transport == null)
                throw new InvalidOperationException(
                    $"Connection {ConnectionId}: Transport not instantiated, can't add listeners");
            _transport.Stopped += OnTransportStopped;
            _transport.Receiving += OnTransportReceiving;
        }

        private void UnsubscribeFromTransportEvents()
        {
            if(_transport == null)
                return;

            Log.Info(_logContext, $"ConnectionId {ConnectionId}: Unsubscribing from transport events");
            _transport.Stopped -= OnTransportStopped;
            _transport.Receiving -= OnTransportReceiving;
        }

        private void UnsubscribeFromProtocolEvents()
        {
            if(_protocol == null)
                return;

            Log.Info(_logContext, $"ConnectionId {ConnectionId}: Unsubscribing from protocol events");
            _protocol.ErrorOccurred -= OnProtocolErrorOccurred;
            _protocol.Delivered -= OnProtocolMessageDelivered;
            _protocol.Received -= OnProtocolMessageReceived;
            _protocol.HeartbeatLost -= OnProtocolHeartbeatLost;
            _protocol.HeartbeatRestored -= OnProtocolHeartbeatRestored;
        }
    }
}
