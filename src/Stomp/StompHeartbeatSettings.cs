using System;

namespace Stomp
{
    /// <summary>
    /// The two numbers of a heart-beat header: how often this side can send, and how often it
    /// wants to receive, in milliseconds; 0 means never.
    /// </summary>
    public class StompHeartbeatSettings
    {
        public StompHeartbeatSettings(int sendIntervalMs, int receiveIntervalMs)
        {
            SendIntervalMs = sendIntervalMs;
            ReceiveIntervalMs = receiveIntervalMs;
        }

        public int SendIntervalMs { get; }

        public int ReceiveIntervalMs { get; }

        /// <summary>
        /// The intervals both sides agree on (STOMP 1.2, "Heart-beating"): each direction beats at
        /// the larger of what the sender can do and what the receiver wants, or not at all when
        /// either says 0. No other side's header means no heart-beats.
        /// </summary>
        public StompHeartbeatSettings NegotiateWith(StompHeartbeatSettings other)
        {
            if (other == null)
                return new StompHeartbeatSettings(0, 0);

            var send = SendIntervalMs == 0 || other.ReceiveIntervalMs == 0 ? 0 : Math.Max(SendIntervalMs, other.ReceiveIntervalMs);
            var receive = ReceiveIntervalMs == 0 || other.SendIntervalMs == 0 ? 0 : Math.Max(ReceiveIntervalMs, other.SendIntervalMs);
            return new StompHeartbeatSettings(send, receive);
        }

        public string ToHeaderValue() => SendIntervalMs + "," + ReceiveIntervalMs;

        /// <summary>
        /// Null for a missing or malformed value.
        /// </summary>
        public static StompHeartbeatSettings Parse(string headerValue)
        {
            var parts = headerValue?.Split(',');
            if (parts == null || parts.Length != 2 || !int.TryParse(parts[0].Trim(), out var send) || !int.TryParse(parts[1].Trim(), out var receive))
                return null;
            return new StompHeartbeatSettings(send, receive);
        }

        public override string ToString() => $"send every {SendIntervalMs}ms, receive every {ReceiveIntervalMs}ms";
    }
}
