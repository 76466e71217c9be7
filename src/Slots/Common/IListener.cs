// A listener of the event aggregator (Slots.Common): receives the messages of type T.
namespace Slots.Common
{
    public interface IListener<in T>
    {
        void Handle(T message);
    }
}
