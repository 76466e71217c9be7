// The parts import ReelsEngine.Events in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace ReelsEngine.Events
{
}
