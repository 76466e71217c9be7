// The parts import TelmeRia.Core.Sounds.Base in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.Sounds.Base
{
}
