namespace TelmeRia.Slot.Slot.Slot272
{
    /// <summary>
    /// The icon a server icon id (such as the mystery symbol's) turns into on this spin.
    /// </summary>
    public class Slot272IconMappingItem
    {
        public int From { get; set; }

        public int To { get; set; }
    }
}
