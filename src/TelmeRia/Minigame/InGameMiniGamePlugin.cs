using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using TelmeRia.Minigame.MiniGamePluginV3;

namespace TelmeRia.Minigame
{
    /// <summary>
    /// A mini-game played inside the slot screen: it reaches the slot's scene (SlotScene) to place itself over the
    /// reels, as MiniGame150 and 153 find it through Utils.FindSlotScreen.
    /// </summary>
    public abstract class InGameMiniGamePlugin<TBonusResponse> : MiniGamePluginV3<TBonusResponse>
        where TBonusResponse : BonusLevelResponse
    {
        protected InGameMiniGamePlugin(int subGameId, IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(subGameId, gameService, startParams, game)
        {
        }

        protected AbstractNode SlotScene => Shared.Utils.FindSlotScreen(Scene);
    }
}
