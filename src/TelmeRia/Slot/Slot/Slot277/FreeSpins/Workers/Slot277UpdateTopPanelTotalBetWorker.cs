/*
 * Worker that shows the data provider's feature bet value as the bet on the top-panel screen.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277UpdateTopPanelTotalBetWorker : IWorker
    {
        private readonly Slot277FreeSpinsTopPanelScreen _topPanelScreen;
        private readonly Slot277FreeSpinsTopPanelDataProvider _dataProvider;

        public Slot277UpdateTopPanelTotalBetWorker(Slot277FreeSpinsTopPanelScreen topPanelScreen,
            Slot277FreeSpinsTopPanelDataProvider dataProvider)
        {
            _topPanelScreen = topPanelScreen;
            _dataProvider = dataProvider;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            UpdateTotalBet();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs synchronously; DoWorkAsync returns an already completed task after it.
        /// </summary>
        public void UpdateTotalBet()
        {
            _topPanelScreen.SetBetValue(_dataProvider.GetFeatureBetValue());
        }
    }
}
