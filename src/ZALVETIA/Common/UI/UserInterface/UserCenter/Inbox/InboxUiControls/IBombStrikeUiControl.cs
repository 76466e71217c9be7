/*
 * Bomb strike bonus control contract; unlike most inbox controls here it does not extend
 * IInboxUiControl, and it takes the bonus DTO, a user name and an activated state.
 */
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.LanriroBonus;
using Monosyne.MVC;
using Slots.Common.API.Model.Bonus.NewBonusDto;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface IBombStrikeUiControl
    {
        void SetBonus(BombStrikeBonusDto bonus);
        void SetUserName(string name);
        void SetActivatedState();
    }
}
