/*
 * Builds each pick item's button from the scene by index, so item 3 binds "item_3"; items already
 * selected stay untouchable, and a click hands the item to ProcessButtonClick.
 */
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.Minigame.MiniGame190
{
    public class MiniGame190 : MiniGame190<MiniGame190PickItem, BonusLevelResponse<Slot190BonusPrizeMessage>>
    {
        public MiniGame190(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(gameService, startParams, game)
        {
        }

        protected override void InitializeItem(MiniGame190PickItem item)
        {
            // The component id must follow the "item_{index}" pattern in the scene, otherwise the
            // lookup finds no button for that item.
            item.Button = Scene.FindById<GameComponent>(string.Format("item_{0}", item.ItemIndex));
            // On a restore, picks made earlier come back selected and cannot be clicked again.
            item.Button.SetIsTouchable(!item.IsSelected);
            item.Button.SubscribeOnClicked(() => ProcessButtonClick(item));
        }
    }
}
