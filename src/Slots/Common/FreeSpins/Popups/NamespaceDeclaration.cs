// Slot277FreeSpinsEndPopupController imports Slots.Common.FreeSpins.Popups and uses no type of it; this declares
// the namespace so the import resolves.
namespace Slots.Common.FreeSpins.Popups
{
}
