/*
 * Describes how a messaging connection is driven: connect and disconnect take typed data and a
 * cancellation token, results come back as values rather than exceptions, and the state and two
 * events report progress.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Messaging
{
    public interface IMessagingConnectStrategy<TConnectData, TDisconnectData>
    {
        event Action Connected;

        event Action<MessagingDisconnectedEventArgs> ConnectionClosed;

        MessagingState State { get; }

        Task<MessagingConnectResult> ConnectAsync(TConnectData connectData, CancellationToken cancellationToken = default(CancellationToken));

        Task<MessagingDisconnectResult> DisconnectAsync(TDisconnectData disconnectData, CancellationToken cancellationToken = default(CancellationToken));

        Task<MessagingCloseResult> CloseAsync();
    }
}
