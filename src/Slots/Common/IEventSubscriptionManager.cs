// The listener half of the shared slot code's event aggregator (Slots.Common): adds and removes listeners.
namespace Slots.Common
{
    public interface IEventSubscriptionManager
    {
        /// <summary>Adds an object whose IListener&lt;T&gt; interfaces receive messages; unless holdStrongReference is
        /// true it is held weakly, so a dropped listener stops receiving.</summary>
        void AddListener(object listener, bool? holdStrongReference = null);

        void RemoveListener(object listener);
    }
}
