using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// Tells the player the app must be updated. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("Popups/sceneAppForceUpdate.object")]
    public class AppForceUpdatePopup : PopupV3Layout<Unit>
    {
        public AppForceUpdatePopup(ContainerNode node) : base(node)
        {
        }
    }
}
