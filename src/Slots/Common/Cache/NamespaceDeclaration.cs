// Slot264SlotParams imports Slots.Common.Cache and uses no type of it; this declares the namespace so the import
// resolves.
namespace Slots.Common.Cache
{
}
