namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Icon ids that machines name instead of writing the number (Slot82's wild 2 and split wild 17,
    /// see Slot82Constants).
    /// </summary>
    public enum WellKnownIcons
    {
        Wild = 2,
        Super = 17
    }
}
