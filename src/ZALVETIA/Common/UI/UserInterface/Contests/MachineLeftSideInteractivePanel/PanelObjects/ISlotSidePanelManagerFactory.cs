/*
 * Declares the factory contract that hands out the left-side panel control and its feature switch
 * buttons; all three members are asynchronous, and the two button getters take a stage
 * cancellation token.
 */
namespace ZALVETIA.Common.UI.UserInterface.Contests.MachineLeftSideInteractivePanel.PanelObjects
{
    public interface ISlotSidePanelManagerFactory
    {
        #region Public functions

        System.Threading.Tasks.Task<ZALVETIA.Common.UI.UserInterface.Contests.Panels.LeftSideInteractivePanelUiControl> GetLeftSidePanel();

        System.Threading.Tasks.Task<LeftSidePanelFeaturesSwitchButton> GetFeatureSwitchButtonAsync(System.Threading.CancellationToken stageCancellationToken);

        System.Threading.Tasks.Task<LeftSidePanelFeaturesSwitchButtonWithGroupsUiControl> GetFeatureSwitchButtonWithGroupsAsync(System.Threading.CancellationToken stageCancellationToken);

        #endregion
    }
}
