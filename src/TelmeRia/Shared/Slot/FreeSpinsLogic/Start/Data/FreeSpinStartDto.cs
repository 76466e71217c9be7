namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data
{
    /// <summary>
    /// What the free spins start popup shows: the spins played and won in all, the spins this
    /// trigger gives, and the free spins mode.
    /// </summary>
    public class FreeSpinStartDto
    {
        public int CurrentFreeSpins { get; }
        public int TotalFreeSpins { get; }
        public int FreeSpinsAmount { get; }
        public int FreeSpinModeId { get; }

        public FreeSpinStartDto(int currentFreeSpins, int totalFreeSpins, int freeSpinsAmount, int freeSpinModeId)
        {
            CurrentFreeSpins = currentFreeSpins;
            TotalFreeSpins = totalFreeSpins;
            FreeSpinsAmount = freeSpinsAmount;
            FreeSpinModeId = freeSpinModeId;
        }
    }
}
