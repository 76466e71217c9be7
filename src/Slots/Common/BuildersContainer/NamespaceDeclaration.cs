// Slot264SlotParams imports Slots.Common.BuildersContainer and uses no type of it; this declares the namespace
// so the import resolves.
namespace Slots.Common.BuildersContainer
{
}
