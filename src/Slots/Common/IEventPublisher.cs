namespace Slots.Common
{
    /// <summary>
    /// Sends messages to whoever listens to their type.
    /// </summary>
    public interface IEventPublisher
    {
        void SendMessage<T>(T message);

        /// <summary>
        /// Sends a new T.
        /// </summary>
        void SendMessage<T>() where T : new();
    }
}
