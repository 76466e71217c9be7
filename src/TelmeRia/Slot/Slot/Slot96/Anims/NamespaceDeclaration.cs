// The parts import TelmeRia.Slot.Slot.Slot96.Anims in 1 file (Slot67ReelsEngine) and use no type of it; this
// declares the namespace so the import resolves.
namespace TelmeRia.Slot.Slot.Slot96.Anims
{
}
