using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration
{
    /// <summary>
    /// The free spins a spin gives: the growth of the total free spins over the previous spin's (all of
    /// them on the first spin).
    /// </summary>
    public class DefaultFreeSpinCalculator : IFreeSpinCalculator
    {
        public int CalculateFreeSpinsQuantity(SpinResponse current, SpinResponse previous)
        {
            return current.TotalFreeSpins - (previous?.TotalFreeSpins ?? 0);
        }
    }
}
