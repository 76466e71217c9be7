// The parts import TelmeRia.Slot.Slot.Slot47 (Slot67MultiplierComponent) and TelmeRia.Slot.Slot.Slot47.Anims
// (Slot67ReelsEngine) and use no type of them; this declares both namespaces so the imports resolve.
namespace TelmeRia.Slot.Slot.Slot47.Anims
{
}
