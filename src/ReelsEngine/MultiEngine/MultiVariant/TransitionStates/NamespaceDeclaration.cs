// The parts import ReelsEngine.MultiEngine.MultiVariant.TransitionStates in 3 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace ReelsEngine.MultiEngine.MultiVariant.TransitionStates
{
}
