/*
 * Builds the protocol stack for each connection. It checks the heartbeat tolerance, maps the
 * client's delivery strategy to a STOMP acknowledge mode, and packs these into
 * StompProtocolSettings. It then wraps a StompToBinaryProtocol, which carries frames over the byte
 * channel, inside MessageToStompSubProtocol, which turns frames into messages. The one
 * StompMessageHistory given to the constructor is passed to every protocol this factory creates.
 */
using System;
using Nucleus.Delivery;
using Nucleus.Logging;

namespace Nucleus.Protocols.Stomp
{
    public class StompProtocolFactory : IProtocolFactory<Message<string>, ConnectionRequest>
    {
        private static readonly Logger Log = LogManager.GetLogger("StompProtocolFactory");

        private readonly NucleusClientSettings _clientSettings;
        private readonly StompMessageHistory _messageHistory;
        private readonly LogContext _logContext;

        public StompProtocolFactory(NucleusClientSettings clientSettings, StompMessageHistory messageHistory, LogContext logContext)
        {
            _clientSettings = clientSettings;
            _messageHistory = messageHistory;
            _logContext = logContext;
        }

        public IProtocol<Message<string>> Create(ChannelConnection<byte[], Job<byte[]>> channel, ConnectionRequest request)
        {
            var heartbeatTolerance = _clientSettings.HeartbeatTolerance;
            // The tolerance must lie strictly between 0 and 1. For example, 0, 1 and 1.5 are all
            // replaced by DefaultHeartbeatTolerance (0.75) after a warning, while 0.5 is kept.
            if (heartbeatTolerance <= 0 || 1 <= heartbeatTolerance)
            {
                Log.Warn(_logContext, $"Invalid heartbeat tolerance value {heartbeatTolerance}. Value should be in (0, 1) range. Defaulting value to { StompProtocolSettings.DefaultHeartbeatTolerance }");
                heartbeatTolerance = StompProtocolSettings.DefaultHeartbeatTolerance;
            }

            var settings = new StompProtocolSettings(request.Endpoint.Host, request.Endpoint.Destination,
                GetAcknowledgeMode(_clientSettings.DeliveryStrategyType), _clientSettings.SendHeartbeatInterval, _clientSettings.ReceiveHeartbeatInterval, _clientSettings.HeartbeatCheckInterval,
                heartbeatTolerance);
            // The frame protocol sits inside and the message sub-protocol outside. Both share the
            // same settings, so the destination and acknowledge mode agree.
            return new MessageToStompSubProtocol(new StompToBinaryProtocol(channel, _logContext, settings, _messageHistory), _logContext, settings);
        }

        private global::Stomp.StompAcknowledgeMode GetAcknowledgeMode(DeliveryStrategyType clientAcknowledgeStrategyType)
        {
            switch (clientAcknowledgeStrategyType)
            {
                case DeliveryStrategyType.Auto:
                    return global::Stomp.StompAcknowledgeMode.Auto;
                case DeliveryStrategyType.Individual:
                    return global::Stomp.StompAcknowledgeMode.Individual;
                case DeliveryStrategyType.Multiple:
                    // The Multiple strategy maps to client mode, where one ACK acknowledges every
                    // earlier message. Any unmapped strategy throws, so Create fails for it.
                    return global::Stomp.StompAcknowledgeMode.Client;
                default:
                    throw new ArgumentOutOfRangeException("clientAcknowledgeStrategyType", clientAcknowledgeStrategyType,
                        "Delivery strategy type not supported");
            }
        }
    }
}
