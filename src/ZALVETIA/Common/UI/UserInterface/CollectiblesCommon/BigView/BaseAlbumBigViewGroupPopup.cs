using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.BigView
{
    /// <summary>
    /// Base of a collectibles feature's big view of a group of album items, as ICollectiblesControlFactory gives it.
    /// </summary>
    public abstract class BaseAlbumBigViewGroupPopup : PopupV3Layout<Unit>
    {
        protected BaseAlbumBigViewGroupPopup(ContainerNode node) : base(node)
        {
        }
    }
}
