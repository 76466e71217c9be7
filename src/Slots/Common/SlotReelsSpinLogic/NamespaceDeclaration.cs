// Slot27BuilderModule imports Slots.Common.SlotReelsSpinLogic and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.SlotReelsSpinLogic
{
}
