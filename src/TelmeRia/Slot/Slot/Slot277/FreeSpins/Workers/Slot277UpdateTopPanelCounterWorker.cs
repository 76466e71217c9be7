/*
 * Worker that copies the free-spins counter from the top-panel data provider to the top-panel
 * screen.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277UpdateTopPanelCounterWorker : IWorker
    {
        private readonly Slot277FreeSpinsTopPanelScreen _topPanelScreen;
        private readonly Slot277FreeSpinsTopPanelDataProvider _dataProvider;

        public Slot277UpdateTopPanelCounterWorker(Slot277FreeSpinsTopPanelScreen topPanelScreen,
            Slot277FreeSpinsTopPanelDataProvider dataProvider)
        {
            _topPanelScreen = topPanelScreen;
            _dataProvider = dataProvider;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            UpdateCounter();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs synchronously; DoWorkAsync returns an already completed task after it.
        /// </summary>
        public void UpdateCounter()
        {
            _topPanelScreen.SetFreeSpinsCounter(_dataProvider.GetFreeSpinsCounter());
        }
    }
}
