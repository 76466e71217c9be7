// The parts import TelmeRia.Shared.Extensions in 9 files and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Shared.Extensions
{
}
