// Parts import TelmeRia.Slot.WinBlockState and use no type of it; this declares the namespace so the imports resolve.
namespace TelmeRia.Slot.WinBlockState
{
}
