using System;
using System.Linq;
using Nucleus.Delivery;
using Nucleus.Dto;
using Nucleus.Transports;

namespace Nucleus
{
    /// <summary>
    /// Immutable connection options; every field is set once in the constructor from optional
    /// arguments, so a default instance is usable as is.
    /// </summary>
    public class NucleusClientSettings
    {
        /// <summary>
        /// Three one-second waits, used when no delays are passed in.
        /// </summary>
        private static readonly int[] DefaultNoInternetCheckDelaysMs = {1000, 1000, 1000};

        /// <summary>
        /// Never null: a null argument becomes compression turned off.
        /// </summary>
        public readonly CompressionSettings CompressionSettings;

        /// <summary>
        /// <para>The transport type the client will use to try to connect to the server first.</para>
        /// <para>This parameter can be used to alter the order in which the client tries the available transports.</para>
        /// <para>The default transport is <see cref="TransportType.WebSocket"/>. If used, this parameter must be equal to the server's config.</para>
        /// <para>Note that <see cref="PreferredTransportType"/> may not be equal to <see cref="TransportType.WebSocket"/> when the platform is UWP.</para>
        /// </summary>
        public readonly TransportType PreferredTransportType;

        /// <summary>
        /// <para>The number of retries the client will attempt to connect to a transport if the preferred transport is not available or reachable.</para>
        /// <para>Default value is 3. If used, this parameter must be same with the server.</para>
        /// </summary>
        public readonly int TransportConnectTimeoutRetryCount;

        /// <summary>
        /// <para>The transport type the client will use if it is unable to use the preferred transport.</para>
        /// <para>This parameter can be used to alter the order in which the client tries the available transports.</para>
        /// <para>Default value is <see cref="TransportType.HttpLongPolling"/>. If used, this parameter must be same with the server.</para>
        /// </summary>
        public readonly TransportType FallbackTransportType;

        /// <summary>
        /// <para>Data transfer format for messages. Text or Binary. This parameter affects the preferred format, depending on the transport.</para>
        /// <para>If not used, the value will be <see cref="TransferMode.Binary"/>. If used, this parameter must be same with the server.</para>
        /// </summary>
        public readonly TransferMode PreferredTransferMode;

        /// <summary>
        /// <para>Delays between no-internet checks in milliseconds</para>
        /// <para>These are employed when <see cref="NetworkInformation.InternetAccess"/> is <see cref="InternetAccess.None"/> </para>
        /// </summary>
        public readonly TimeSpan[] NoInternetCheckDelays;

        /// <summary>
        /// <para>For clients with no internet access, try to reconnect more aggressively</para>
        /// <para>If true, it will attempt to reconnect uninterruptedly as long as <see cref="NetworkInformation.InternetAccess"/> is not <see cref="InternetAccess.None"/>, effectively bypassing <see cref="NoInternetCheckDelays"/> </para>
        /// <para>When false, perform your own check to see if connection is established</para>
        /// </summary>
        public readonly bool ReconnectRetryOnlyWhenNoInternet;

        /// <summary>
        /// <para>The strategy to use when the client is offline or there is no transports available at the moment.</para>
        /// <para>When <see cref="DeliveryStrategyType.Single"/> strategy is used and a packet is not delivered for any reason (for example when client goes offline) <see cref="NucleusClient.Send{T}"/> will fail with <see cref="InvalidOperationException"/> even if the client comes online right away.</para>
        /// <para>When <see cref="DeliveryStrategyType.Multiple"/> strategy is used and a packet is not delivered for any reason (for example when client goes offline) the packet will be kept in the queue, even if the client comes online right away.</para>
        /// <para>Check <see cref="DeliveryStrategyType"/> for more detailed information on the different types.</para>
        /// </summary>
        public readonly DeliveryStrategyType DeliveryStrategyType;

        /// <summary>
        /// Off by default. Works together with TransparentPauseResumeHandlingTimeout.
        /// </summary>
        public readonly bool TransparentPauseResumeHandling;

        /// <summary>
        /// <para>Timeout value for queueing reconnection requests.</para>
        /// </summary>
        public readonly TimeSpan TransparentPauseResumeHandlingTimeout;

        /// <summary>
        /// <para>Interval the server expects to receive heartbeat messages. 0 for disable sending</para>
        /// </summary>
        public readonly TimeSpan SendHeartbeatInterval;

        /// <summary>
        /// <para>Interval the server will send heartbeat messages. 0 for defer to the server config</para>
        /// </summary>
        public readonly TimeSpan ReceiveHeartbeatInterval;

        /// <summary>
        /// <para>Interval to check if heartbeat messages arrived on time</para>
        /// </summary>
        public readonly TimeSpan HeartbeatCheckInterval;

        /// <summary>
        /// <para>If less than this value (0-1) of heartbeat message(s) arrive within the heartbeat interval it is considered as a loss for that period</para>
        /// </summary>
        public readonly float HeartbeatTolerance;

        /// <summary>
        /// <para>Closes connection when heartbeat message loss is higher than this value. 0 for disable</para>
        /// </summary>
        public readonly int HeartbeatLossToleranceCount;

        /// <summary>
        /// Never null: a null argument is replaced by the default factory's result.
        /// </summary>
        public readonly ClientInfo ClientInfo;
    
        public NucleusClientSettings(
            TransportType preferredTransportType = TransportType.WebSocket, 
            TransportType fallbackTransportType = TransportType.HttpLongPolling,
            int transportConnectTimeoutRetryCount = 3,
            TransferMode preferredTransferMode = TransferMode.Binary,
            CompressionSettings compressionSettings = null,
            int[] noInternetCheckDelaysMs = null,
            bool reconnectRetryOnlyWhenNoInternet = false,
            DeliveryStrategyType deliveryStrategyType = DeliveryStrategyType.Multiple,
            bool transparentPauseResumeHandling = false,
            int transparentPauseResumeTimeout = 30 * 1000,
            int sendHeartbeatIntervalMs = 0,
            int receiveHeartbeatIntervalMs = 0,
            int heartbeatCheckMs = 100,
            float heartbeatTolerance = .75f,
            int heartbeatLossToleranceCount = 0,
            ClientInfo clientInfo = null)
        {
            // Null falls back to compression disabled so callers never need a null check.
            CompressionSettings = compressionSettings ?? new CompressionSettings(false);

            PreferredTransportType = preferredTransportType;
            FallbackTransportType = fallbackTransportType;
            TransportConnectTimeoutRetryCount = transportConnectTimeoutRetryCount;
            PreferredTransferMode = preferredTransferMode;

            // Converts each millisecond value to a TimeSpan, e.g. {500, 2000} becomes 0.5 s and 2
            // s. An empty array gives an empty result, not the defaults; only null selects the
            // defaults.
            NoInternetCheckDelays = (noInternetCheckDelaysMs ?? DefaultNoInternetCheckDelaysMs).Select(x => TimeSpan.FromMilliseconds(x)).ToArray();
            ReconnectRetryOnlyWhenNoInternet = reconnectRetryOnlyWhenNoInternet;
            DeliveryStrategyType = deliveryStrategyType;

            TransparentPauseResumeHandling = transparentPauseResumeHandling;
            // Default 30 * 1000 ms, which is 30 seconds.
            TransparentPauseResumeHandlingTimeout = TimeSpan.FromMilliseconds(transparentPauseResumeTimeout);

            // Zero keeps sending disabled, as the field comment says.
            SendHeartbeatInterval = TimeSpan.FromMilliseconds(sendHeartbeatIntervalMs);
            ReceiveHeartbeatInterval = TimeSpan.FromMilliseconds(receiveHeartbeatIntervalMs);
            // Default 100 ms between heartbeat checks.
            HeartbeatCheckInterval = TimeSpan.FromMilliseconds(heartbeatCheckMs);
            // Expected in the range 0 to 1; not checked here.
            HeartbeatTolerance = heartbeatTolerance;
            HeartbeatLossToleranceCount = heartbeatLossToleranceCount;
            // The factory runs per settings instance when no info is given.
            ClientInfo = clientInfo ?? DefaultClientInfoFactory.Create();
        }
    }
}
