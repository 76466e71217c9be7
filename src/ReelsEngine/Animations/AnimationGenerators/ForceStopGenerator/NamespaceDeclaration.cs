// The parts import ReelsEngine.Animations.AnimationGenerators.ForceStopGenerator in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace ReelsEngine.Animations.AnimationGenerators.ForceStopGenerator
{
}
