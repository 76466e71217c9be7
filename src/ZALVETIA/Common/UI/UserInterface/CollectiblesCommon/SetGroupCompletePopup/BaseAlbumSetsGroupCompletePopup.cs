using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.SetGroupCompletePopup
{
    /// <summary>
    /// Base of a collectibles feature's popup for a completed group of sets, as ICollectiblesControlFactory gives it.
    /// </summary>
    public abstract class BaseAlbumSetsGroupCompletePopup : PopupV3Layout<Unit>
    {
        protected BaseAlbumSetsGroupCompletePopup(ContainerNode node) : base(node)
        {
        }
    }
}
