// The parts import TelmeRia.Shared.Popups.MegaWin.NotEnoughCoins in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Shared.Popups.MegaWin.NotEnoughCoins
{
}
