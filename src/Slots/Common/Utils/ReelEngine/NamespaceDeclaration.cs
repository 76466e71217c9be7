// Slot135SubstituteWildComponent imports Slots.Common.Utils.ReelEngine and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Utils.ReelEngine
{
}
