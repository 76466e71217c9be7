// Slot262ReelMultiplierComponent imports Slots.Common.RuntimeExceptions and uses no type of it; this declares
// the namespace so the import resolves.
namespace Slots.Common.RuntimeExceptions
{
}
