// The parts import TelmeRia.Minigame.BonusGames.SpecialIconGame in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Minigame.BonusGames.SpecialIconGame
{
}
