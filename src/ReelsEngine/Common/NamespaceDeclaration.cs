// The parts import ReelsEngine.Common in 3 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace ReelsEngine.Common
{
}
