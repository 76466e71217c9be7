namespace TelmeRia.Slot.Slot.Slot213
{
    /// <summary>
    /// One value of the STICKY_STATES_FEATURE: the row-major cell of a rock and its state
    /// (RockStates' names: UN_BROKEN, HALF_BROKEN, BROKEN, FULL_BROKEN, JUST_ADDED).
    /// </summary>
    public class StickyStateItem
    {
        public int PositionId { get; set; }

        public string RockState { get; set; }
    }
}
