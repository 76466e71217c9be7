// The parts import TelmeRia.Slot.MultiEngine.Actions.InaccurateStop in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.MultiEngine.Actions.InaccurateStop
{
}
