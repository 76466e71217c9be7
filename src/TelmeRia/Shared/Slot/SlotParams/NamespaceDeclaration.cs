// The parts import TelmeRia.Shared.Slot.SlotParams in 4 files and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Shared.Slot.SlotParams
{
}
