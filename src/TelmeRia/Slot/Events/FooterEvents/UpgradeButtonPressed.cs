namespace TelmeRia.Slot.Events.FooterEvents
{
    /// <summary>
    /// The upgrade button was pressed in the given state.
    /// </summary>
    public class UpgradeButtonPressed
    {
        public int State { get; }

        public UpgradeButtonPressed(int state)
        {
            State = state;
        }
    }
}
