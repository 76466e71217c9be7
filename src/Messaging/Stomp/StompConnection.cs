/*
 * Every transport call is passed on to the wrapped connection. StartSession is the one place where
 * frames are built and sent, and it runs after both ConnectAsync and ReconnectAsync, so each new
 * transport gets a fresh CONNECT and a SUBSCRIBE under the same subscription id. Close, unlike
 * DisconnectAsync, sends no frame.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Messaging.Stomp.Frames;
using XLog;

namespace Messaging.Stomp
{
    /// <summary>
    /// STOMP session over an underlying connection: once that is up, CONNECT and SUBSCRIBE are
    /// sent (the server's answers come in through the messenger), and DISCONNECT is sent before
    /// it is taken down.
    /// </summary>
    public class StompConnection<TConnectData, TDisconnectData> : IConnection<TConnectData, TDisconnectData>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("StompConnection");

        private readonly IStompSettings _settings;
        private readonly IStompSender _sender;
        private readonly IConnection<TConnectData, TDisconnectData> _underlyingConnection;

        public StompConnection(IStompSettings settings, IStompSender sender, IConnection<TConnectData, TDisconnectData> underlyingConnection, IAdditionalDataProvider additionalDataProvider)
        {
            _settings = settings;
            _sender = sender;
            _underlyingConnection = underlyingConnection;
            AdditionalDataProvider = additionalDataProvider;
            // The lambda reads the ConnectionClosed field when the event fires, so handlers added
            // later still receive the underlying closes, passed on unchanged.
            _underlyingConnection.ConnectionClosed += args => ConnectionClosed(args);
        }

        /// <summary>
        /// Both events start with an empty handler, so raising them needs no null check.
        /// </summary>
        public event Action Connected = () => { };

        public event Action<MessagingDisconnectedEventArgs> ConnectionClosed = _ => { };

        /// <summary>
        /// Made once per instance and reused on every reconnect, so the server sees the same
        /// subscription id each time.
        /// </summary>
        public string SubscriptionId { get; } = Guid.NewGuid().ToString();

        /// <summary>
        /// True once the transport is up, even before the STOMP session has started or when
        /// starting it failed.
        /// </summary>
        public bool IsConnected => _underlyingConnection.IsConnected;

        /// <summary>
        /// Its headers go into the CONNECT frame.
        /// </summary>
        public IAdditionalDataProvider AdditionalDataProvider { get; set; }

        public async Task ConnectAsync(TConnectData connectData, CancellationToken cancellationToken)
        {
            await _underlyingConnection.ConnectAsync(connectData, cancellationToken);
            await StartSession(cancellationToken);
        }

        public async Task ReconnectAsync(CancellationToken cancellationToken)
        {
            await _underlyingConnection.ReconnectAsync(cancellationToken);
            await StartSession(cancellationToken);
        }

        public async Task DisconnectAsync(TDisconnectData disconnectData, CancellationToken cancellationToken)
        {
            try
            {
                // Only a failure of the DISCONNECT frame is swallowed and logged; a cancellation
                // is rethrown, and then the underlying disconnect doesn't run.
                await _sender.SendStompFrame(new StompDisconnectFrame(), cancellationToken);
            }
            catch (Exception e) when (!(e is OperationCanceledException))
            {
                Log.Warn(Logging.Category, "Sending DISCONNECT failed, disconnecting anyway", e);
            }

            await _underlyingConnection.DisconnectAsync(disconnectData, cancellationToken);
        }

        public bool Close()
        {
            return _underlyingConnection.Close();
        }

        private async Task StartSession(CancellationToken cancellationToken)
        {
            var connectFrame = new StompConnectFrame(StompCommand.Connect)
            {
                AcceptVersion = StompConstants.AcceptVersion,
                Host = _settings.Host
            };
            foreach (var header in AdditionalDataProvider.AdditionalHeaders)
                connectFrame.Headers[header.Key] = header.Value;

            var subscribeFrame = new StompSubscribeFrame
            {
                Destination = _settings.Destination,
                SubscriptionId = SubscriptionId,
                AcknowledgeMode = _settings.AcknowledgeMode
            };

            try
            {
                // Both frames are validated before anything is sent, so an invalid CONNECT or
                // SUBSCRIBE puts nothing on the wire; CONNECT then always goes out before
                // SUBSCRIBE.
                connectFrame.Validate();
                subscribeFrame.Validate();
                await _sender.SendStompFrame(connectFrame, cancellationToken);
                await _sender.SendStompFrame(subscribeFrame, cancellationToken);
            }
            catch (Exception e) when (!(e is OperationCanceledException) && !(e is MessagingException))
            {
                // Other errors are wrapped as MessagingException, which ConnectInternal catches
                // and hands to its categorizer; cancellations and existing MessagingExceptions
                // pass through unchanged.
                throw new MessagingException("Starting STOMP session failed: " + e.Message, e);
            }

            Log.Info(Logging.Category, "STOMP session started, subscription id " + SubscriptionId);
            // Raised once both frames are sent, without waiting for the server's reply.
            Connected();
        }
    }
}
