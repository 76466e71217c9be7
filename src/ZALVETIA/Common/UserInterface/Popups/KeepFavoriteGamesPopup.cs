using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// Offers to keep the player's favourite games. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("Popups/sceneKeepFavoriteGames.object")]
    public class KeepFavoriteGamesPopup : PopupV3Layout<Unit>
    {
        public KeepFavoriteGamesPopup(ContainerNode node) : base(node)
        {
        }
    }
}
