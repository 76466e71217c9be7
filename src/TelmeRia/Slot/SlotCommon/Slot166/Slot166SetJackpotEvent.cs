namespace TelmeRia.Slot.SlotCommon.Slot166
{
    /// <summary>
    /// The jackpot bar is to show ItemsCount items (the won jackpot's index).
    /// </summary>
    public class Slot166SetJackpotEvent
    {
        public int ItemsCount { get; }

        public Slot166SetJackpotEvent(int itemsCount)
        {
            ItemsCount = itemsCount;
        }
    }
}
