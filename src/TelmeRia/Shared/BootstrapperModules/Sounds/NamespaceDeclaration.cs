// Parts import TelmeRia.Shared.BootstrapperModules.Sounds and use no type of it; this declares the namespace so the imports resolve.
namespace TelmeRia.Shared.BootstrapperModules.Sounds
{
}
