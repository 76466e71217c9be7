// ScatterRequestProvider imports TelmeRia.Slot.Models and uses no type of it; this declares the namespace so the
// import resolves.
namespace TelmeRia.Slot.Models
{
}
