namespace ZALVETIA.Common.Model.Promotions.Types
{
    /// <summary>
    /// The deposit-box promotion as the top panel shows it.
    /// </summary>
    public class DepositBoxPromotionsInfo
    {
        public DepositBoxPromotionState State { get; set; }
    }
}
