using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups.Contests
{
    /// <summary>
    /// Invites the player into a contest. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("Popups/sceneContestEnter.object")]
    public class ContestEnterPopup : PopupV3Layout<Unit>
    {
        public ContestEnterPopup(ContainerNode node) : base(node)
        {
        }
    }
}
