/*
 * Base class for transports. Start stores the request and hands off to the subclass's
 * InternalStart. Subclasses report activity through InvokeReceiving and InvokeStopped, which raise
 * the Receiving and Stopped events. The stored request lets GetTransportSettings return the
 * settings entry whose type equals the subclass's GetName.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Nucleus.Dto;
using Nucleus.Logging;

namespace Nucleus.Transports
{
    public abstract class TransportBase : ITransport
    {
        /// <summary>
        /// Starting with empty delegates lets the events be raised without a null check even when
        /// nothing is subscribed.
        /// </summary>
        public event Action<TransportException> Stopped = delegate { };
        public event Action Receiving = delegate { };

        private TransportRequest _request;

        public abstract TransportType TransportType { get; }
        public abstract TransferMode Mode { get; protected set; }

        protected abstract Task InternalStart(TransportRequest request, Channel<byte[], Job<byte[]>> channel, TransferMode requestedTransferMode, string connectionId, CancellationToken cancellationToken);
        public abstract Task Stop(bool graceful);

        protected abstract string GetName();

        public async Task Start(TransportRequest request, Channel<byte[], Job<byte[]>> channel, TransferMode requestedTransferMode, string connectionId,
            CancellationToken cancellationToken)
        {
            // Stored before InternalStart so GetTransportSettings works as soon as the subclass
            // starts.
            _request = request;
            await InternalStart(request, channel, requestedTransferMode, connectionId, cancellationToken).ConfigureAwait(false);
        }

        protected TransportSettings GetTransportSettings()
        {
            var name = GetName();
            // Returns null if Start has not run, if no settings were supplied, or if no entry
            // matches the name.
            return _request?.TransportsSettings?.FirstOrDefault(transportSettings => transportSettings.type == name);
        }

        protected void InvokeStopped(TransportException exception = null)
        {
            Stopped(exception);
        }

        protected void InvokeReceiving()
        {
            Receiving();
        }
    }
}
