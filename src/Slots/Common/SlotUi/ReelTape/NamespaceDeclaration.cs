// Slot80AnimationBase imports Slots.Common.SlotUi.ReelTape and uses no type of it; this declares the namespace
// so the import resolves.
namespace Slots.Common.SlotUi.ReelTape
{
}
