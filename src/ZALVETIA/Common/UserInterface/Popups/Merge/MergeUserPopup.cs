using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups.Merge
{
    /// <summary>
    /// Asks an old user whether to merge accounts. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with a MergePopupResult.
    /// </summary>
    [SceneResource("Popups/sceneMergeUser.object")]
    public class MergeUserPopup : PopupV3Layout<MergePopupResult>
    {
        public MergeUserPopup(ContainerNode node) : base(node)
        {
        }
    }
}
