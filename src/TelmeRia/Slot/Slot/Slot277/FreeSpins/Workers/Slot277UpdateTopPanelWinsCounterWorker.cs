/*
 * Worker that shows the remaining free spins on the top panel. The value is computed from the
 * current response and adjusted by the data provider's win amount.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277UpdateTopPanelWinsCounterWorker : IWorker
    {
        private readonly Slot277FreeSpinsTopPanelScreen _topPanelScreen;
        private readonly Slot277FreeSpinsTopPanelDataProvider _dataProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot277UpdateTopPanelWinsCounterWorker(Slot277FreeSpinsTopPanelScreen topPanelScreen,
            Slot277FreeSpinsTopPanelDataProvider dataProvider,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _topPanelScreen = topPanelScreen;
            _dataProvider = dataProvider;
            _responseProvider = responseProvider;
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            UpdateCounter();
            return Task.CompletedTask;
        }
        
        public void UpdateCounter()
        {
            // Remaining equals TotalFreeSpins minus CurrentFreeSpins, plus one when the win amount
            // is zero; e.g. 10 total with 4 played shows 6 after a win, or 7 with a win amount of
            // 0.
            var counter = _responseProvider.Current.TotalFreeSpins - _responseProvider.Current.CurrentFreeSpins;
            if (_dataProvider.GetWinAmount() == 0)
                counter++;
            
            _topPanelScreen.SetFreeSpinsCounter(counter);
        }
    }
}
