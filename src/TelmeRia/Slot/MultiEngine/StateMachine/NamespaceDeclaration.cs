// The parts import TelmeRia.Slot.MultiEngine.StateMachine in 8 files and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.MultiEngine.StateMachine
{
}
