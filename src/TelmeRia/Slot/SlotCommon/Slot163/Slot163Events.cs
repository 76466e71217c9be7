namespace TelmeRia.Slot.SlotCommon.Slot163
{
    /// <summary>
    /// Messages of slot 163's gems and keys.
    /// </summary>
    public static class Slot163Events
    {
        /// <summary>
        /// The gems the player has to spend changed to Count.
        /// </summary>
        public class GemsCountChanged
        {
            public int Count { get; }

            public GemsCountChanged(int count)
            {
                Count = count;
            }
        }

        /// <summary>
        /// The key icons have landed.
        /// </summary>
        public class KeyLandingEnded
        {
        }
    }
}
