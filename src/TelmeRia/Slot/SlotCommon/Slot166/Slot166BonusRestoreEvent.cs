namespace TelmeRia.Slot.SlotCommon.Slot166
{
    /// <summary>
    /// Sent when a bonus is restored: the jackpot bar starts again from ItemsCount items.
    /// </summary>
    public class Slot166BonusRestoreEvent
    {
        public int ItemsCount { get; }

        public Slot166BonusRestoreEvent(int itemsCount)
        {
            ItemsCount = itemsCount;
        }
    }
}
