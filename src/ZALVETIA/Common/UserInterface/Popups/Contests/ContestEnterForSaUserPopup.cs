using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups.Contests
{
    /// <summary>
    /// Invites a player without a social account into a contest. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("Popups/sceneContestEnterForSaUser.object")]
    public class ContestEnterForSaUserPopup : PopupV3Layout<Unit>
    {
        public ContestEnterForSaUserPopup(ContainerNode node) : base(node)
        {
        }
    }
}
