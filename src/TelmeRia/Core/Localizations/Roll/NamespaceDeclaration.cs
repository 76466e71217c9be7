// The parts import TelmeRia.Core.Localizations.Roll in 3 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.Localizations.Roll
{
}
