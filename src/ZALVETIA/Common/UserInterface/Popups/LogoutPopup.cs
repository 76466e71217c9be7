using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// Asks the player to confirm logging out. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with a LogoutPopupResult.
    /// </summary>
    [SceneResource("Popups/sceneLogout.object")]
    public class LogoutPopup : PopupV3Layout<LogoutPopupResult>
    {
        public LogoutPopup(ContainerNode node) : base(node)
        {
        }
    }
}
