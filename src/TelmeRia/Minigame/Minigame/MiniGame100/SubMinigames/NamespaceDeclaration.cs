// The parts import TelmeRia.Minigame.Minigame.MiniGame100.SubMinigames in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Minigame.Minigame.MiniGame100.SubMinigames
{
}
