/*
 * Shows the respin prize grid and then runs its collect animation up to the current response's
 * CollapsingWinAmount, pausing 200 ms after each stage. Grid data and icon values come from the
 * shared prize data provider.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using System.Threading;
    using System.Threading.Tasks;
    using Controllers;
    using Monosyne;
    using Shared.Slot.WorkersInfra.Workers;
    using TelmeRia.Core.ReelNetAPI;

    public class Slot278GridShowWorker : IWorker
    {
        private const int DelayBetweenAnimations = 200;

        private readonly Slot278PrizeGridController _grid;
        private readonly Slot278PrizeGridDataProvider _prizes;
        private readonly IResponseProvider<SpinResponse> _response;

        public Slot278GridShowWorker(
            Slot278PrizeGridController grid,
            Slot278PrizeGridDataProvider prizes,
            IResponseProvider<SpinResponse> response)
        {
            _grid = grid;
            _prizes = prizes;
            _response = response;
        }
        
        public async Task DoWorkAsync(CancellationToken token)
        {
            var respinWin = _response.Current.CollapsingWinAmount;
            var prizes = _prizes.GetGridData();
            // The same values feed both SetGridValues and the collect call below.
            var icons = _prizes.GetUpdatedValues(false);
            
            _grid.SetGridValues(prizes, icons);
            await _grid.ShowAsync(token);
            await GameTimer.Wait(DelayBetweenAnimations, token: token);
            // 0L is passed here, where the respin worker instead passes the provider's stored
            // respin win amount.
            await _grid.CollectGridValuesAsync(prizes, icons, 0L, respinWin, token);
            await GameTimer.Wait(DelayBetweenAnimations, token: token);
        }
    }
}
