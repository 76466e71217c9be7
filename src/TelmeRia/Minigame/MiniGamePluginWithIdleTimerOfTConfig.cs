using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Config;

namespace TelmeRia.Minigame
{
    /// <summary>
    /// The idle-timer mini-game that also loads a per-game custom config of type TCustomConfig, keyed by its
    /// sub-game id, as MiniGamePluginV3&lt;TBonusResponse, TCustomConfig&gt; does.
    /// </summary>
    public abstract class MiniGamePluginWithIdleTimer<TBonusResponse, TCustomConfig> : MiniGamePluginWithIdleTimer<TBonusResponse>
        where TBonusResponse : BonusLevelResponse
        where TCustomConfig : ICustomGameConfig, new()
    {
        protected TCustomConfig CustomConfig { get; }

        protected MiniGamePluginWithIdleTimer(int subGameId, IGameService gameService, MinigameStartParams startParams, int itemsCount, SlotsGame game)
            : base(subGameId, gameService, startParams, itemsCount, game)
        {
            CustomConfig = new SingleEngineConfigManager(game).LoadCustomConfig<TCustomConfig>(subGameId);
        }
    }
}
