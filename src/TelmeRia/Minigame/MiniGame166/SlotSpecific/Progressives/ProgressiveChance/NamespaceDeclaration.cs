// The parts import TelmeRia.Minigame.MiniGame166.SlotSpecific.Progressives.ProgressiveChance in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Minigame.MiniGame166.SlotSpecific.Progressives.ProgressiveChance
{
}
