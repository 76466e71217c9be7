// SpinGameLogicComponentListener imports TelmeRia.Slot.Events.SpinEvents and uses no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.Events.SpinEvents
{
}
