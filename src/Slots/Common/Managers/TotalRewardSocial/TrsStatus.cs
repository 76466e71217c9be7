namespace Slots.Common.Managers.TotalRewardSocial
{
    /// <summary>
    /// The user's standing in the total-rewards programme, as the reward widget reports it.
    /// </summary>
    public class TrsStatus
    {
        public bool Enabled { get; set; }

        public TrsStatusType Status { get; set; }

        public long StatusPoints { get; set; }

        public string TrAccountId { get; set; }

        public bool TrEnabled { get; set; }

        /// <summary>The status points the next tier asks for.</summary>
        public long LevelUpStatusPoints { get; set; }
    }
}
