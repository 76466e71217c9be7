// The parts import TelmeRia.Core.BaseGame.GameLogic.Props in 3 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.BaseGame.GameLogic.Props
{
}
