namespace Slots.Common.Events
{
    /// <summary>
    /// Sent when the auto-spin panel opens or closes.
    /// </summary>
    public class AutoSpinPanelShowEvent
    {
        public AutoSpinPanelShowEvent(bool isShown)
        {
            IsShown = isShown;
        }

        public bool IsShown { get; }
    }
}
