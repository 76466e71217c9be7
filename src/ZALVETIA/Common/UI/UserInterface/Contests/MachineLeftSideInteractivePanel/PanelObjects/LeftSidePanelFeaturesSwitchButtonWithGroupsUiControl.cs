using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Contests.MachineLeftSideInteractivePanel.PanelObjects
{
    /// <summary>
    /// The features switch button of a machine's left side panel that shows the features in groups, as ISlotSidePanelManagerFactory gives it.
    /// </summary>
    public class LeftSidePanelFeaturesSwitchButtonWithGroupsUiControl : UiControl
    {
        public LeftSidePanelFeaturesSwitchButtonWithGroupsUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
