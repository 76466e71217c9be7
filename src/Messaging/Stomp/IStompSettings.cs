namespace Messaging.Stomp
{
    public interface IStompSettings
    {
        /// <summary>
        /// The virtual host named in CONNECT.
        /// </summary>
        string Host { get; }

        /// <summary>
        /// The destination subscribed to once connected.
        /// </summary>
        string Destination { get; }

        StompAcknowledgeMode AcknowledgeMode { get; }

        bool ParseTextPayload { get; }

        bool ParseBinaryPayload { get; }

        /// <summary>
        /// When set, MESSAGE frames of other subscriptions than the connection's are ignored.
        /// </summary>
        bool MatchSubscriptionIds { get; }
    }
}
