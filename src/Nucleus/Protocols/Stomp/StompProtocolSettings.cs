/*
 * Holds the immutable settings for one STOMP connection: host, destination, acknowledge mode, and
 * heartbeat timing. The tolerance is stored as given, because StompProtocolFactory has already
 * checked it. The stop handshake timeout is fixed at five seconds and is not set by the
 * constructor.
 */
using System;

namespace Nucleus.Protocols.Stomp
{
    public class StompProtocolSettings
    {
        public readonly string Host;
        public readonly string Destination;
        public readonly bool ServerAckEnabled;
        public readonly global::Stomp.StompAcknowledgeMode ClientAckMode;

        public readonly TimeSpan SendHeartbeatInterval;
        public readonly TimeSpan ReceiveHeartbeatInterval;
        public readonly TimeSpan HeartbeatCheckInterval;
        public readonly float HeartbeatTolerance;
        public readonly TimeSpan StopHandshakeTimeout = TimeSpan.FromSeconds(5);

        public static readonly float DefaultHeartbeatTolerance = 0.75f;

        public StompProtocolSettings(string host, string destination, global::Stomp.StompAcknowledgeMode clientAckMode, 
            TimeSpan sendHeartbeatInterval, TimeSpan receiveHeartbeatInterval, TimeSpan heartbeatCheckInterval, float heartbeatTolerance)
        {
            Host = host;
            Destination = destination;
            // This flag is true for Individual and Client modes and false only for Auto. It
            // decides whether outgoing frames request a receipt.
            ServerAckEnabled = clientAckMode != global::Stomp.StompAcknowledgeMode.Auto;
            ClientAckMode = clientAckMode;
            SendHeartbeatInterval = sendHeartbeatInterval;
            ReceiveHeartbeatInterval = receiveHeartbeatInterval;
            HeartbeatCheckInterval = heartbeatCheckInterval;
            HeartbeatTolerance = heartbeatTolerance;
        }
    }
}
