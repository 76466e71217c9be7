// The parts import MinigameEngine.Features.Round.Interfaces in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace MinigameEngine.Features.Round.Interfaces
{
}
