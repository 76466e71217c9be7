// The parts import TelmeRia.Core.BaseGame.Sound in 6 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.BaseGame.Sound
{
}
