/*
 * Computes the number of free spins from the current and previous spin responses.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration
{
    public interface IFreeSpinCalculator
    {
        int CalculateFreeSpinsQuantity(SpinResponse current, SpinResponse previous);
    }
}
