// The parts import TelmeRia.Core.CommonMath in 6 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.CommonMath
{
}
