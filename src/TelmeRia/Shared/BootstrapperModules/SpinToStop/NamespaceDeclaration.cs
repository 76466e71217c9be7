// Parts import TelmeRia.Shared.BootstrapperModules.SpinToStop and use no type of it; this declares the namespace so the imports resolve.
namespace TelmeRia.Shared.BootstrapperModules.SpinToStop
{
}
