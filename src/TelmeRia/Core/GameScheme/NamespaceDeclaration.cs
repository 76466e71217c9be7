// The parts import TelmeRia.Core.GameScheme in 6 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.GameScheme
{
}
