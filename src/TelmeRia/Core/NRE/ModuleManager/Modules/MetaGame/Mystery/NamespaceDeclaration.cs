// The parts import TelmeRia.Core.NRE.ModuleManager.Modules.MetaGame.Mystery in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Core.NRE.ModuleManager.Modules.MetaGame.Mystery
{
}
