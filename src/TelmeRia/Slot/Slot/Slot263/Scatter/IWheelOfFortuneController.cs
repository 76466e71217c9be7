/*
 * Awaitable wheel display with coin prizes, and rotation to a sector id with a jackpot flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    internal interface IWheelOfFortuneController
    {
        Task ShowAsync(IList<double> coinPrizes);
        Task RotateAsync(int sectorId, bool isJackpotWon);
    }
}
