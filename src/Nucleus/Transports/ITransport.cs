/*
 * Moves bytes between a channel and the server over one transport kind. Start takes the request,
 * channel, requested transfer mode and connection id; Stopped reports the end with a
 * TransportException.
 */
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Nucleus.Transports
{
    public interface ITransport
    {
        event Action<TransportException> Stopped;
        event Action Receiving;
        
        TransportType TransportType { get; }
        
        TransferMode Mode { get; }
        
        Task Start(
            TransportRequest request,
            Channel<byte[], Job<byte[]>> channel,
            TransferMode requestedTransferMode,
            string connectionId,
            CancellationToken cancellationToken);
        
        Task Stop(bool graceful);
    }
}
