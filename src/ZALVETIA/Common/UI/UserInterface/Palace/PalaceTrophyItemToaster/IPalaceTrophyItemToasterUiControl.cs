/*
 * Trophy toaster contract. Callers set an image and a leaves amount, show and hide the toaster
 * awaitably with a CancellationToken, and learn of close clicks through an event.
 */
using Monosyne.Scene.V3;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Palace.PalaceTrophyItemToaster
{
    public interface IPalaceTrophyItemToasterUiControl
    {
        event Action OnCloseClicked;

        Task ShowToasterAsync(CancellationToken token);

        Task HideToasterAsync(CancellationToken token);

        void SetTrophyItemImage(SpriteNode trophyItemImage);

        void SetLeavesAmount(long leavesAmount);
    }
}
