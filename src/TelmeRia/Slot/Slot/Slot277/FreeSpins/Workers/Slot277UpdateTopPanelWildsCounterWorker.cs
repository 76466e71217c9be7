/*
 * Worker that copies the free-spins wilds counter from the top-panel data provider to the
 * top-panel screen.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277UpdateTopPanelWildsCounterWorker : IWorker
    {
        private readonly Slot277FreeSpinsTopPanelScreen _topPanelScreen;
        private readonly Slot277FreeSpinsTopPanelDataProvider _dataProvider;

        public Slot277UpdateTopPanelWildsCounterWorker(Slot277FreeSpinsTopPanelScreen topPanelScreen,
            Slot277FreeSpinsTopPanelDataProvider dataProvider)
        {
            _topPanelScreen = topPanelScreen;
            _dataProvider = dataProvider;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            UpdateWildsCounter();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs synchronously; DoWorkAsync returns an already completed task after it.
        /// </summary>
        private void UpdateWildsCounter()
        {
            _topPanelScreen.SetWildsCounter(_dataProvider.GetFreeSpinsWildsCounter());
        }
    }
}
