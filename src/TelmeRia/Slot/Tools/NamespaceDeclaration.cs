// The parts import TelmeRia.Slot.Tools in 3 files and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.Tools
{
}
