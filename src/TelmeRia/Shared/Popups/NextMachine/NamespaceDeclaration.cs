// The parts import TelmeRia.Shared.Popups.NextMachine in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Shared.Popups.NextMachine
{
}
