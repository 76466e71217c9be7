/*
 * Bundles the endpoint, compression, transport and transfer preferences for one connection
 * attempt, and stamps each request with a process-wide sequential id.
 */
using System.Threading;
using Nucleus.Dto;
using Nucleus.Endpoint;
using Nucleus.Transports;

namespace Nucleus
{
    public class ConnectionRequest
    {
        /// <summary>
        /// Shared by every instance; Interlocked.Increment keeps ids distinct across threads, so
        /// the first request gets "1", the second "2", and so on.
        /// </summary>
        private static int _connectionCounter;

        public readonly string ConnectionId;

        public readonly CompressionSettings CompressionSettings;
        public readonly TransportType PreferredTransportType;
        public readonly TransferMode PreferredTransferMode;
        /// <summary>
        /// Readonly fixes only the array reference; its elements can still be changed by whoever
        /// holds the array.
        /// </summary>
        public readonly TransportSettings[] TransportsSettings;
        public readonly IConnectionEndpoint Endpoint;

        public ConnectionRequest(
            IConnectionEndpoint endpoint,
            CompressionSettings compressionSettings,
            TransportType preferredTransportType,
            TransferMode preferredTransferMode,
            TransportSettings[] transportSettings)
        {
            ConnectionId = CreateConnectionId();

            Endpoint = endpoint;
            CompressionSettings = compressionSettings;
            PreferredTransportType = preferredTransportType;
            PreferredTransferMode = preferredTransferMode;
            TransportsSettings = transportSettings;
        }

        static string CreateConnectionId() =>
            Interlocked.Increment(ref _connectionCounter).ToString();
    }
}
