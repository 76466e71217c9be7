// The event aggregator of the shared slot code (Slots.Common): sends messages to the listeners of their type.
using System.Threading.Tasks;

namespace Slots.Common
{
    public interface IEventAggregator
    {
        /// <summary>Adds an object whose IListener&lt;T&gt; interfaces receive messages; unless holdStrongReference is
        /// true it is held weakly, so a dropped listener stops receiving.</summary>
        void AddListener(object listener, bool? holdStrongReference = null);

        void RemoveListener(object listener);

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
