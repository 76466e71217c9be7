// The parts import ReelsEngine.FX.Dynamic in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace ReelsEngine.FX.Dynamic
{
}
