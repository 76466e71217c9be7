// The parts import TelmeRia.Slot.DebugScreen.Components in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Slot.DebugScreen.Components
{
}
