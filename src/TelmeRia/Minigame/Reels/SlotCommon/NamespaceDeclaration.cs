// The parts import TelmeRia.Minigame.Reels.SlotCommon in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Minigame.Reels.SlotCommon
{
}
