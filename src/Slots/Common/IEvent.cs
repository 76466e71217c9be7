// Slot199IconEnumeratorComponent names Slots.Common.IEvent in an alias and uses no member of it; this declares
// the type so the alias resolves.
namespace Slots.Common
{
    public interface IEvent
    {
    }
}
