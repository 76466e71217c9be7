using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    /// <summary>
    /// The idle-timer mini-game for games that use the plain BonusLevelResponse.
    /// </summary>
    public abstract class MiniGamePluginWithIdleTimer : MiniGamePluginWithIdleTimer<BonusLevelResponse>
    {
        protected MiniGamePluginWithIdleTimer(int subGameId, IGameService gameService, MinigameStartParams startParams, int itemsCount, SlotsGame game)
            : base(subGameId, gameService, startParams, itemsCount, game)
        {
        }
    }
}
