namespace Slots.Common.MachinePurchase
{
    /// <summary>
    /// A machine feature benefit of a purchase: SpinAmount free spins on the machine at the bet BetValue.
    /// </summary>
    public class MachineFreeSpinsBenefitInfo
    {
        public long BetValue { get; set; }

        public int SpinAmount { get; set; }
    }
}
