// Parts import TelmeRia.Shared.Slot.EnvironmentComponents.Decorators.ReelDeceleration and use no type of it; this declares the namespace so the imports resolve.
namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators.ReelDeceleration
{
}
