// Slot256BuilderModule, TelmeRia.Slot.218Slot218MultiEngineRespinFreeSpinAnimationComponent import
// Slots.Common.Sounds and use no type of it; this declares the namespace so the import resolves.
namespace Slots.Common.Sounds
{
}
