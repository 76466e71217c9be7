// The parts import TelmeRia.Slot.ButtonsBar.States.NavigationStack in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Slot.ButtonsBar.States.NavigationStack
{
}
