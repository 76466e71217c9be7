namespace ZALVETIA.Common.UI.Model.Jackpot
{
    /// <summary>
    /// One jackpot pool as the server reports it: which pool, whether it is open, and its prize.
    /// </summary>
    public class JackpotPoolInfo
    {
        public JackpotPoolName Name { get; set; }

        public PoolStatus Status { get; set; }

        public double Prize { get; set; }
    }
}
