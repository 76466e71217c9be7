using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups.Contests
{
    /// <summary>
    /// Tells the player a contest is over and won. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("Popups/sceneContestFinishedWin.object")]
    public class ContestFinishedWinPopup : PopupV3Layout<Unit>
    {
        public ContestFinishedWinPopup(ContainerNode node) : base(node)
        {
        }
    }
}
