// The parts import TelmeRia.Minigame.Minigame163.Configs in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Minigame.Minigame163.Configs
{
}
