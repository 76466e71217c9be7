using Monosyne;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Paytable.V3
{
    /// <summary>
    /// A slot's paytable: a popup showing the slot's paytable scene, closed with no result. The slots give
    /// the scene (their own resource attribute) and fill its texts.
    /// </summary>
    public class PaytablePopup : PopupV3Layout<Unit>
    {
        public PaytablePopup(ContainerNode node) : base(node)
        {
        }
    }
}
