// The event aggregator of the shared slot code (Slots.Common): sends messages to the listeners of their type.
using System.Threading.Tasks;

namespace Slots.Common
{
    public interface IEventAggregator : IEventSubscriptionManager
    {
        /// <summary>Hands the message to every listener of its type before returning.</summary>
        void SendMessage<T>(T message);

        Task SendMessageAsync<T>(T message);

        /// <summary>With a dispatcher the message is delivered on the game thread at the next frame; with null, at once.</summary>
        void SendMessage<T>(T message, IDispatcher dispatcher);

        Task SendMessageAsync<T>(T message, IDispatcher dispatcher);

        /// <summary>Sends a new T.</summary>
        void SendMessage<T>() where T : new();

        Task SendMessageAsync<T>() where T : new();
    }
}
