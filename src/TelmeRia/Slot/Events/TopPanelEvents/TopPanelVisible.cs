namespace TelmeRia.Slot.Events.TopPanelEvents
{
    /// <summary>
    /// Shows or hides the top panel.
    /// </summary>
    public class TopPanelVisible
    {
        public bool Visible { get; }

        public TopPanelVisible(bool visible = true)
        {
            Visible = visible;
        }
    }
}
