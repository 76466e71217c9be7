using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels
{
    /// <summary>
    /// The interactive panel at a machine's left side, as ISlotSidePanelManagerFactory gives it.
    /// </summary>
    public class LeftSideInteractivePanelUiControl : UiControl
    {
        public LeftSideInteractivePanelUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
