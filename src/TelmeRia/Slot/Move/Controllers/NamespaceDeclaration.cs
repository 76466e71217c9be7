// The minigames import TelmeRia.Slot.Move.Controllers in 1 file and use no type of it; this declares
// the namespace so the import resolves.
namespace TelmeRia.Slot.Move.Controllers
{
}
