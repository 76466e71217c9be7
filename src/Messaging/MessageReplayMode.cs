namespace Messaging
{
    /// <summary>
    /// Which of the messages that nobody handled yet a new subscriber is offered.
    /// </summary>
    public enum MessageReplayMode
    {
        NoReplay,
        ReplayLast,
        ReplayAll
    }
}
