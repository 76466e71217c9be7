namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel
{
    /// <summary>
    /// The settings of a collectibles feature's top panel, as ICollectiblesControlFactory gives them; no part
    /// reads any of them.
    /// </summary>
    public class TopPanelUiSettings
    {
    }
}
