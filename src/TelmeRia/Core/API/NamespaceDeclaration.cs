// The parts import TelmeRia.Core.API in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.API
{
}
