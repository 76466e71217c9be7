namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data
{
    /// <summary>
    /// What the end of free spins popup shows: the coins the free spins won, with the spins played and
    /// the free spins mode.
    /// </summary>
    public class EndFreeSpinDto : FreeSpinDto
    {
        public double FreeSpinsAmount { get; }

        public EndFreeSpinDto(double freeSpinsAmount, int totalFreeSpins, int freeSpinModeId = 0)
            : base(totalFreeSpins, freeSpinModeId)
        {
            FreeSpinsAmount = freeSpinsAmount;
        }
    }
}
