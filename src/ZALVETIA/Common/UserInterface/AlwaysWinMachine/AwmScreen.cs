using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UserInterface.AlwaysWinMachine
{
    /// <summary>
    /// The always-win machine screen. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    public class AwmScreen : PopupV3Layout<Unit>
    {
        public AwmScreen(ContainerNode node) : base(node)
        {
        }
    }
}
