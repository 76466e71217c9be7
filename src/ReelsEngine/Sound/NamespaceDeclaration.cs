// The parts import ReelsEngine.Sound in 5 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace ReelsEngine.Sound
{
}
