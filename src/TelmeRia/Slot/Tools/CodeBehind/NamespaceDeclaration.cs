// The parts import TelmeRia.Slot.Tools.CodeBehind in 2 files and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.Tools.CodeBehind
{
}
