using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// The about popup. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("Popups/sceneAbout.object")]
    public class AboutPopup : PopupV3Layout<Unit>
    {
        public AboutPopup(ContainerNode node) : base(node)
        {
        }
    }
}
