using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.BigView
{
    /// <summary>
    /// Base of a collectibles feature's big view of one album item, as ICollectiblesControlFactory gives it.
    /// </summary>
    public abstract class BaseAlbumBigViewItemPopup : PopupV3Layout<Unit>
    {
        protected BaseAlbumBigViewItemPopup(ContainerNode node) : base(node)
        {
        }
    }
}
