// The parts import TelmeRia.Core.Binders.V2 in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.Binders.V2
{
}
