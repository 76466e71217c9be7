using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// Tells the player the golden room is unlocked. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("Popups/sceneGoldenRoomUnlocked.object")]
    public class GoldenRoomUnlockedPopup : PopupV3Layout<Unit>
    {
        public GoldenRoomUnlockedPopup(ContainerNode node) : base(node)
        {
        }
    }
}
