using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.AlwaysWinMachine
{
    /// <summary>
    /// The always-win machine screen. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("AlwaysWinMachine/sceneAwm.object")]
    public class AwmScreen : PopupV3Layout<Unit>
    {
        public AwmScreen(ContainerNode node) : base(node)
        {
        }
    }
}
