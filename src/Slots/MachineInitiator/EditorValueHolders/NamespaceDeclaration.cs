// The parts import Slots.MachineInitiator.EditorValueHolders in 1 file (Slot54 ProgressiveComponent) and use no type
// of it; this declares the namespace so the import resolves.
namespace Slots.MachineInitiator.EditorValueHolders
{
}
