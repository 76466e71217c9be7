// StartSlotAnimationComponent and SpinGameLogicComponentListener import TelmeRia.Slot.Main and use no type of it; this
// declares the namespace so the import resolves.
namespace TelmeRia.Slot.Main
{
}
