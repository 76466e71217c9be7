namespace TelmeRia.Slot.SlotCommon.Slot144
{
    /// <summary>
    /// Messages of slot 144's collapsing icons.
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
    }
}
