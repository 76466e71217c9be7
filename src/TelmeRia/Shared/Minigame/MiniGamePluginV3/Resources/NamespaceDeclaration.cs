// MiniGamePluginV3 imports TelmeRia.Shared.Minigame.MiniGamePluginV3.Resources in 2 files and uses no
// type of it; this declares the namespace so the import resolves.
namespace TelmeRia.Shared.Minigame.MiniGamePluginV3.Resources
{
}
