// The parts import MinigameEngine.Devices in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace MinigameEngine.Devices
{
}
