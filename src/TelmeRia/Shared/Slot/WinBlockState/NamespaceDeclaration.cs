// Parts import TelmeRia.Shared.Slot.WinBlockState and use no type of it; this declares the namespace so the imports resolve.
namespace TelmeRia.Shared.Slot.WinBlockState
{
}
