namespace TelmeRia.Slot.Events.BetEvents
{
    /// <summary>
    /// The number of played lines changed; Count is the new number, TotalBet the bet a spin costs.
    /// </summary>
    public class LinesChanged
    {
        public long Count { get; }
        public long TotalBet { get; }
        public bool IsFeatureMode { get; }

        /// <summary>
        /// Set when the change came from the max-bet button.
        /// </summary>
        public bool IsMaxBetButtonPressed { get; set; }

        /// <summary>
        /// Whether the lines are drawn on the reels for this change; on unless the sender turns it off.
        /// </summary>
        public bool Draw { get; set; } = true;

        public LinesChanged(long count, long totalBet, bool isFeatureMode = false)
        {
            Count = count;
            TotalBet = totalBet;
            IsFeatureMode = isFeatureMode;
        }
    }
}
