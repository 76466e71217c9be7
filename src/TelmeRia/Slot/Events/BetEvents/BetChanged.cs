namespace TelmeRia.Slot.Events.BetEvents
{
    /// <summary>
    /// The bet changed: Count is the new bet (lines or feature value), TotalBet the bet a spin costs.
    /// </summary>
    public class BetChanged
    {
        public long Count { get; }
        public long TotalBet { get; }
        public bool IsFeatureMode { get; }

        /// <summary>
        /// Set when the change came from the max-bet button.
        /// </summary>
        public bool IsMaxBetButtonPressed { get; set; }

        public BetChanged(long count, long totalBet, bool isFeatureMode = false)
        {
            Count = count;
            TotalBet = totalBet;
            IsFeatureMode = isFeatureMode;
        }
    }
}
