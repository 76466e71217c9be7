// Slot54ScatterSelectorComponent imports Slots.Common.Audition and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Audition
{
}
