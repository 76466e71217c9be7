// The parts import TelmeRia.Shared.Slot.WorkersInfra.StateMachine in 35 files and use no type of it that is
// not declared elsewhere; this declares the namespace so the imports resolve.
namespace TelmeRia.Shared.Slot.WorkersInfra.StateMachine
{
}
