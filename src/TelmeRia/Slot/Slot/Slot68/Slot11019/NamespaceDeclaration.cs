// The parts import TelmeRia.Slot.Slot.Slot68.Slot11019 in 1 file (Slot115BuilderModule) and no file declares
// it; this declares the namespace so the import resolves.
namespace TelmeRia.Slot.Slot.Slot68.Slot11019
{
}
