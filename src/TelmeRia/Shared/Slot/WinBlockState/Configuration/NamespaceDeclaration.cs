// Parts import TelmeRia.Shared.Slot.WinBlockState.Configuration and use no type of it; this declares the namespace so the imports resolve.
namespace TelmeRia.Shared.Slot.WinBlockState.Configuration
{
}
