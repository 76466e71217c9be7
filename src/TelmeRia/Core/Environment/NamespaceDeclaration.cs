// The parts import TelmeRia.Core.Environment in 4 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.Environment
{
}
