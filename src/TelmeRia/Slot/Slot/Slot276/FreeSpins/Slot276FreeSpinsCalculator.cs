/*
 * The free-spin quantity is the number of entries in the current response's FreeSpins collection;
 * the previous response is not used.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins; 

public class Slot276FreeSpinsCalculator : IFreeSpinCalculator
{
    public int CalculateFreeSpinsQuantity(SpinResponse current, SpinResponse previous) => current.FreeSpins.Count;
}
