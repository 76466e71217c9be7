namespace TelmeRia.Slot.Events.FeatureBlastEvents
{
    /// <summary>
    /// The feature blast was switched on or off (the bet became high enough for it, or no longer is).
    /// </summary>
    public class StateChanged
    {
        public StateChanged(bool active)
        {
            Active = active;
        }

        public bool Active { get; }
    }
}
