// The parts import TelmeRia.Shared.Slot.SlotCommon.Slot231.AlwaysLanded in 1 file and use no type of it; this
// declares the namespace so the import resolves.
namespace TelmeRia.Shared.Slot.SlotCommon.Slot231.AlwaysLanded
{
}
