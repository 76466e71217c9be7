// The parts import ReelsEngine.Gambles in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace ReelsEngine.Gambles
{
}
