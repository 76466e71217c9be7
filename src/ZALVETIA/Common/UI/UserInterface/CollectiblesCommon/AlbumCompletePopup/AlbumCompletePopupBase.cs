/*
 * Base for the album-complete popup. Subclasses supply the reward text and the coins animation,
 * and the default collect handler awaits that animation before it closes the popup with a Collect
 * result.
 */
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.AlbumCompletePopup
{
    public abstract class AlbumCompletePopupBase : ZALVETIA.Common.UI.UserInterface.Popups.PopupV3Layout<AlbumCompletePopupCloseResult>
    {
        public abstract void SetReward(double reward);

        protected AlbumCompletePopupBase(ContainerNode node)
            : base(node)
        {
        }

        protected virtual async void CollectButtonOnClicked()
        {
            await this.ShowCoinsAnimationAsync();
            this.Close(new AlbumCompletePopupCloseResult()
            {
                CompleteActionType = AlbumCompleteAction.Collect
            });
        }

        protected abstract Task ShowCoinsAnimationAsync();
    }
}
