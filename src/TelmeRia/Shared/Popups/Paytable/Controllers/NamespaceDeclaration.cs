// The parts import TelmeRia.Shared.Popups.Paytable.Controllers in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Shared.Popups.Paytable.Controllers
{
}
