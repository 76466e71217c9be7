using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// Invites the player to connect a social account. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with a BeSocialPopupResult.
    /// </summary>
    [SceneResource("Popups/sceneBeSocial.object")]
    public class BeSocialPopup : PopupV3Layout<BeSocialPopupResult>
    {
        public BeSocialPopup(ContainerNode node) : base(node)
        {
        }
    }
}
