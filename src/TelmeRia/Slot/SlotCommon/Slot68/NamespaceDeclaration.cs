// The parts import TelmeRia.Slot.SlotCommon.Slot68 in 1 file (Slot117SlotParams) and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.SlotCommon.Slot68
{
}
