// The parts import ReelsEngine.Managers.Stoppers in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace ReelsEngine.Managers.Stoppers
{
}
