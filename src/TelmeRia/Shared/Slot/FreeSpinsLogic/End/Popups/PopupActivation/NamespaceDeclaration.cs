// The parts import TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.PopupActivation in 2 files and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.PopupActivation
{
}
