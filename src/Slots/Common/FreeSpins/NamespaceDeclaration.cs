// Slot277FreeSpinsEndController imports Slots.Common.FreeSpins and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.FreeSpins
{
}
