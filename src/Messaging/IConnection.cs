using System;
using System.Threading;
using System.Threading.Tasks;

namespace Messaging
{
    public interface IConnection<TConnectData, TDisconnectData>
    {
        event Action Connected;

        event Action<MessagingDisconnectedEventArgs> ConnectionClosed;

        bool IsConnected { get; }

        IAdditionalDataProvider AdditionalDataProvider { get; set; }

        /// <summary>
        /// Failures are thrown as MessagingException.
        /// </summary>
        Task ConnectAsync(TConnectData connectData, CancellationToken cancellationToken);

        /// <summary>
        /// Connects again with the data of the last connect.
        /// </summary>
        Task ReconnectAsync(CancellationToken cancellationToken);

        Task DisconnectAsync(TDisconnectData disconnectData, CancellationToken cancellationToken);

        /// <summary>
        /// Returns true when the connection is closed on return, false when ConnectionClosed
        /// will tell later.
        /// </summary>
        bool Close();
    }
}
