// Parts import TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Controller and no part declares it; this declares the namespace so the imports resolve.
namespace TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Controller
{
}
