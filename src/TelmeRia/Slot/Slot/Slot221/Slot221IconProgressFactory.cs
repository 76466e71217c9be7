namespace TelmeRia.Slot.Slot.Slot221
{
    /// <summary>
    /// Registered by the slot 221 family's modules (one per lifetime scope); no part calls a member of
    /// it, so it has none.
    /// </summary>
    public class Slot221IconProgressFactory
    {
    }
}
