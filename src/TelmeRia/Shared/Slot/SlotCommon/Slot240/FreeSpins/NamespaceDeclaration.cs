// The parts import TelmeRia.Shared.Slot.SlotCommon.Slot240.FreeSpins in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Shared.Slot.SlotCommon.Slot240.FreeSpins
{
}
