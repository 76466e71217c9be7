// The parts import TelmeRia.Slot.Slot.Slot193.Boosts in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.Slot.Slot193.Boosts
{
}
