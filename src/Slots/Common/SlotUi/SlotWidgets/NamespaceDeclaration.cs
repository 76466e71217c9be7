// MultiplierSlotGame imports Slots.Common.SlotUi.SlotWidgets and uses no type of it; this declares the namespace
// so the import resolves.
namespace Slots.Common.SlotUi.SlotWidgets
{
}
