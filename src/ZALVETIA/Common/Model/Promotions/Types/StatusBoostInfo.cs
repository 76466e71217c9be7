namespace ZALVETIA.Common.Model.Promotions.Types
{
    /// <summary>
    /// The status-boost promotion as the top panel shows it: its state and the status points multiplier.
    /// </summary>
    public class StatusBoostInfo
    {
        public StatustBoostState State { get; set; }

        public int PointsMultiplier { get; set; }
    }
}
