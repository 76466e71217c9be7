// The parts import TelmeRia.Minigame.Minigame.MiniGameShow in 6 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Minigame.Minigame.MiniGameShow
{
}
