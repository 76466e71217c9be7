// The parts import ReelsEngine.V2ToV3Migration.Extensions in 4 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace ReelsEngine.V2ToV3Migration.Extensions
{
}
