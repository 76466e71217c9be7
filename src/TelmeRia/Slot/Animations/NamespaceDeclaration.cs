// The parts import TelmeRia.Slot.Animations in 4 files and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.Animations
{
}
