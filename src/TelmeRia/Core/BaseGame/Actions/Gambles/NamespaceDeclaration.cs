// The parts import TelmeRia.Core.BaseGame.Actions.Gambles in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Core.BaseGame.Actions.Gambles
{
}
