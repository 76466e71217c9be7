using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups.Contests
{
    /// <summary>
    /// Tells the player a contest is over. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("Popups/sceneContestFinished.object")]
    public class ContestFinishedPopup : PopupV3Layout<Unit>
    {
        public ContestFinishedPopup(ContainerNode node) : base(node)
        {
        }
    }
}
