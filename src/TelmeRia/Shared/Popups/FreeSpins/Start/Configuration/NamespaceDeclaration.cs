// The parts import TelmeRia.Shared.Popups.FreeSpins.Start.Configuration in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Shared.Popups.FreeSpins.Start.Configuration
{
}
