// The parts import TelmeRia.Slot.SlotCommon.Slot119 in 1 file (Slot119Builder) and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.SlotCommon.Slot119
{
}
