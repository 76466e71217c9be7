using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems
{
    /// <summary>
    /// An overlay laid on a game icon; the overlay's Value text (IconOverlay) names its scene.
    /// </summary>
    [DynamicSceneResource("Lobby/Overlays/{0}.object")]
    public class IconOverlayUiControl : UiControl
    {
        public IconOverlayUiControl(ContainerNode root) : base(root)
        {
        }
    }
}
