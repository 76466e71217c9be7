// The parts import TelmeRia.Shared.Slot.Sounds.RegularSpin in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Shared.Slot.Sounds.RegularSpin
{
}
