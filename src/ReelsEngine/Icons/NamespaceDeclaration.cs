// The parts import ReelsEngine.Icons in 6 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace ReelsEngine.Icons
{
}
