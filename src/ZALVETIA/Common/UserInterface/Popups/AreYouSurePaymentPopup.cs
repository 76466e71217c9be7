using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// Asks the player to confirm a coins payment; true when confirmed. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with a bool.
    /// </summary>
    [SceneResource("Popups/sceneAreYouSurePayment.object")]
    public class AreYouSurePaymentPopup : PopupV3Layout<bool>
    {
        public AreYouSurePaymentPopup(ContainerNode node) : base(node)
        {
        }
    }
}
