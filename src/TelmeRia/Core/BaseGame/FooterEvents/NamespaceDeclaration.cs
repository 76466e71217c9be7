// The parts import TelmeRia.Core.BaseGame.FooterEvents in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.BaseGame.FooterEvents
{
}
