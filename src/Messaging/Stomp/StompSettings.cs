/*
 * Plain settings bag. By default subscriptions use individual client acknowledgement, both payload
 * kinds are parsed and subscription ids are matched, while Host and Destination start as null.
 */
namespace Messaging.Stomp
{
    public class StompSettings : IStompSettings
    {
        public string Host { get; set; }
        public string Destination { get; set; }
        public StompAcknowledgeMode AcknowledgeMode { get; set; } = StompAcknowledgeMode.ClientIndividual;
        public bool ParseTextPayload { get; set; } = true;
        public bool ParseBinaryPayload { get; set; } = true;
        public bool MatchSubscriptionIds { get; set; } = true;
    }
}
