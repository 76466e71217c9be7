using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UserInterface.BoostMode.Tutorial
{
    /// <summary>
    /// The boost mode's tutorial. The parts name it only as what the boost screen factory makes, so it is the plain
    /// popup: it shows its scene and closes with no result.
    /// </summary>
    [SceneResource("BoostMode/Tutorial/scene.object")]
    public class BoostTutorialPopup : PopupV3Layout<Unit>
    {
        public BoostTutorialPopup(ContainerNode node) : base(node)
        {
        }
    }
}
