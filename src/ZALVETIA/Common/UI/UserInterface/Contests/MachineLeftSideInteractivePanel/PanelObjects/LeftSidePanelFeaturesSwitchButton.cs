using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Contests.MachineLeftSideInteractivePanel.PanelObjects
{
    /// <summary>
    /// The button that switches the features of a machine's left side panel, as ISlotSidePanelManagerFactory gives it.
    /// </summary>
    public class LeftSidePanelFeaturesSwitchButton : UiControl
    {
        public LeftSidePanelFeaturesSwitchButton(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
