namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Icon ids that machines name instead of writing the number (Slot82's wild 2 and split wild 17,
    /// see Slot82Constants; Slot83's magic icon 3, which stops on its middle reel with the "mag_icon_stop"
    /// sound, and the 15 it turns into there, the two icons its draw order puts on top).
    /// </summary>
    public enum WellKnownIcons
    {
        Wild = 2,
        Magic = 3,
        ExpandingWild = 15,
        Super = 17
    }
}
