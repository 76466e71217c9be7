// The parts import TelmeRia.Wheel190 in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Wheel190
{
}
