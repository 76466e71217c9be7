namespace TelmeRia.Slot.Slot.Slot74
{
    /// <summary>
    /// Icon ids of slot 74, as Slot74Params lists them: the wild is 2 and the four-high princess
    /// long icon is 12.
    /// </summary>
    internal static class Slot74IconsID
    {
        public const int Wild = 2;
        public const int Princess = 12;
    }
}
