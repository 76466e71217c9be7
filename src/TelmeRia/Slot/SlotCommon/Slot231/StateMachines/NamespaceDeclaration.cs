// The parts import TelmeRia.Slot.SlotCommon.Slot231.StateMachines in 1 file and use no type of it; this declares
// the namespace so the import resolves.
namespace TelmeRia.Slot.SlotCommon.Slot231.StateMachines
{
}
