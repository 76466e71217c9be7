// The parts import ReelsEngine.V2ToV3Migration.Wrapper in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace ReelsEngine.V2ToV3Migration.Wrapper
{
}
