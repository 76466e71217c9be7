// Stand-in for the engine's Monosyne.Events.ParamEvent: an event that carries one value.
namespace Monosyne.Events
{
    public class ParamEvent<T> : Event
    {
        public ParamEvent(T param)
        {
            Param = param;
        }

        public T Param { get; }
    }
}
