// CustomCheatBottomPanel imports Slots.Common.SlotUi.MachineViews.MiniGames.FreeSpins.Fs42 and uses no type of
// it; this declares the namespace so the import resolves.
namespace Slots.Common.SlotUi.MachineViews.MiniGames.FreeSpins.Fs42
{
}
