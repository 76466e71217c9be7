using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// Shown while a machine downloads. The parts name it only as what the screen factory makes, so it is the plain popup: it shows its
    /// scene and closes with no result.
    /// </summary>
    [SceneResource("Popups/sceneMachineDownloading.object")]
    public class MachineDownloadingPopup : PopupV3Layout<Unit>
    {
        public MachineDownloadingPopup(ContainerNode node) : base(node)
        {
        }
    }
}
