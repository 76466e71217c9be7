// The parts import TelmeRia.Slot.Service.RNG in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Slot.Service.RNG
{
}
