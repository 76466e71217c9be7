/*
 * Worker that shows the data provider's win amount as the free-spin prize on the top panel, but
 * only when the IsLastFreeSpinWins condition holds.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277UpdateTopPanelAmountWorker : IWorker
    {
        private readonly Slot277FreeSpinsTopPanelScreen _topPanelScreen;
        private readonly Slot277FreeSpinsTopPanelDataProvider _dataProvider;
        
        private readonly ICondition _isLastFreeSpinWins;

        public Slot277UpdateTopPanelAmountWorker(Slot277FreeSpinsTopPanelScreen topPanelScreen,
            Slot277FreeSpinsTopPanelDataProvider dataProvider,
            IConditionProvider conditionProvider)
        {
            _topPanelScreen = topPanelScreen;
            _dataProvider = dataProvider;
            // The condition is fetched once by name here and checked again on every run.
            _isLastFreeSpinWins = conditionProvider.GetCondition<ICondition>("IsLastFreeSpinWins");
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // When the condition is false the prize on screen keeps its previous value.
            if (_isLastFreeSpinWins.IsSatisfied())
                UpdateTotalWin();
            
            return Task.CompletedTask;
        }

        private void UpdateTotalWin()
        {
            var totalWin = _dataProvider.GetWinAmount();
            _topPanelScreen.SetFreeSpinPrize(totalWin);
        }
    }
}
