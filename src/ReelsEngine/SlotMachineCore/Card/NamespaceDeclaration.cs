// The parts import ReelsEngine.SlotMachineCore.Card in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace ReelsEngine.SlotMachineCore.Card
{
}
