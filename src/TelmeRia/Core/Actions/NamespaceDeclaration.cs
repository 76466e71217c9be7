// The parts import TelmeRia.Core.Actions in 68 files and use no type of it (their actions come from
// Monosyne.Actions); this declares the namespace so the imports resolve.
namespace TelmeRia.Core.Actions
{
}
