namespace TelmeRia.Slot.SlotCommon.Slot144
{
    /// <summary>
    /// Messages of slot 144: its collapsing icons and the rapid fire of its bonus.
    /// </summary>
    public static class SlotEvents
    {
        /// <summary>
        /// Icons collapse (Hide) or come back over Duration milliseconds.
        /// </summary>
        public class CollapseIconsEvent
        {
            public int Duration { get; }
            public bool Hide { get; }

            public CollapseIconsEvent(int duration, bool hide = true)
            {
                Duration = duration;
                Hide = hide;
            }
        }

        /// <summary>
        /// The bonus fired its rapid fire: a negative ItemsCount moves the jackpot lamps one step,
        /// any other value restores them to that many extra lamps.
        /// </summary>
        public class BonusRapidFireTriggeredEvent
        {
            public int ItemsCount { get; }

            public BonusRapidFireTriggeredEvent(int itemsCount)
            {
                ItemsCount = itemsCount;
            }
        }
    }
}
