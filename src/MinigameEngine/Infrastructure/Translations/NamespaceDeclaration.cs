// The parts import MinigameEngine.Infrastructure.Translations in 1 file and use no type of it; this declares the
// namespace so the import resolves.
namespace MinigameEngine.Infrastructure.Translations
{
}
