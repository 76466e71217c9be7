// MiniGame102 imports Slots.Common.Slot.Events.ClientStateParameters and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Slot.Events.ClientStateParameters
{
}
