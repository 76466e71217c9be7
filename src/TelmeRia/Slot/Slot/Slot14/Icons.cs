namespace TelmeRia.Slot.Slot.Slot14
{
    /// <summary>
    /// Icon ids that the builder modules name instead of writing the number: the wild (2, like
    /// WellKnownIcons.Wild and Slot148Constants.WildIconId) and the sticky wild (41, Slot148Constants.WildStuckIconId).
    /// </summary>
    public enum Icons
    {
        Wild = 2,
        Sticky = 41
    }
}
