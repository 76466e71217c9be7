// The parts import MinigameEngine.MultiEngine.Builders in 7 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace MinigameEngine.MultiEngine.Builders
{
}
