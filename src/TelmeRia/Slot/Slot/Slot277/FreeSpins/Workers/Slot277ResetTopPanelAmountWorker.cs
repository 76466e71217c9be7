/*
 * Worker that clears only the free-spin prize on the top panel by setting it to zero, and finishes
 * synchronously.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277ResetTopPanelAmountWorker : IWorker
    {
        /// <summary>
        /// Prize value written on reset; the other top-panel values are left unchanged.
        /// </summary>
        private const int EmptyPrizeValue = 0;
        private readonly Slot277FreeSpinsTopPanelScreen _topPanelScreen;

        public Slot277ResetTopPanelAmountWorker(Slot277FreeSpinsTopPanelScreen topPanelScreen)
        {
            _topPanelScreen = topPanelScreen;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            ResetTotalWin();
            return Task.CompletedTask;
        }

        private void ResetTotalWin()
        {
            _topPanelScreen.SetFreeSpinPrize(EmptyPrizeValue);
        }
    }
}
