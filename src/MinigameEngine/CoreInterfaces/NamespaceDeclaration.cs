// The parts import MinigameEngine.CoreInterfaces in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace MinigameEngine.CoreInterfaces
{
}
