// The parts import TelmeRia.Slot.Slot.Slot219.Settings and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.Slot.Slot219.Settings
{
}
