// The parts import TelmeRia.Core.Factory in 7 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.Factory
{
}
