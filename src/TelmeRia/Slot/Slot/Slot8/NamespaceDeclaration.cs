// The parts import TelmeRia.Slot.Slot.Slot8 in 1 file (Slot150BuilderModule) and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.Slot.Slot8
{
}
