using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.MGAP
{
    /// <summary>
    /// The mini game after purchase screen. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("MGAP/sceneMGAP.object")]
    public class MGAPScreen : PopupV3Layout<Unit>
    {
        public MGAPScreen(ContainerNode node) : base(node)
        {
        }
    }
}
