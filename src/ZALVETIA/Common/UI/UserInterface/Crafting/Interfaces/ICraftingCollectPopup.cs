/*
 * Declares a crafting collect popup with a Unit result, an animation container and an event raised
 * on its collect button.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.Crafting.Interfaces
{
    public interface ICraftingCollectPopup : Slots.Common.StagesBase.IContentViewWithResult<Monosyne.Unit>
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode AnimationHolder { get; }

        #endregion

        #region Events

        event Action CollectButtonClicked;

        #endregion
    }
}
