using System.Threading.Tasks;

namespace Slots.Common
{
    /// <summary>
    /// Sends messages to whoever listens to their type.
    /// </summary>
    public interface IEventPublisher
    {
        void SendMessage<T>(T message);

        /// <summary>With a dispatcher the message is delivered on the game thread at the next frame; with null, at once.</summary>
        void SendMessage<T>(T message, IDispatcher dispatcher);

        Task SendMessageAsync<T>(T message, IDispatcher dispatcher);

        Task SendMessageAsync<T>(T message);

        /// <summary>
        /// Sends a new T.
        /// </summary>
        void SendMessage<T>() where T : new();
    }
}
