/*
 * Decides from the current and previous spin responses whether free spins start.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration
{
    public interface IFreeSpinStartValidator
    {
        bool IsStartFreeSpins(SpinResponse current, SpinResponse previous);
    }
}
