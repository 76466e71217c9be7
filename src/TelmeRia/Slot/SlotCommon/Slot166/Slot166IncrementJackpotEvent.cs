namespace TelmeRia.Slot.SlotCommon.Slot166
{
    /// <summary>
    /// The bonus adds ItemsCount items to the jackpot bar.
    /// </summary>
    public class Slot166IncrementJackpotEvent
    {
        public int ItemsCount { get; }

        public Slot166IncrementJackpotEvent(int itemsCount)
        {
            ItemsCount = itemsCount;
        }
    }
}
