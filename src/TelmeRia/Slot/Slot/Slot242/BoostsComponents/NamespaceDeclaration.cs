// The parts import TelmeRia.Slot.Slot.Slot242.BoostsComponents and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.Slot.Slot242.BoostsComponents
{
}
