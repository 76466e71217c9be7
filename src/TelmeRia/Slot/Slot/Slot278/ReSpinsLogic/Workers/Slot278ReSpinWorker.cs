/*
 * Plays one respin's collect step and then advances the respin counter. Respin icons from the
 * shared prize data provider are collected into the grid, going from the provider's respin win
 * amount to the current response's CollapsingWinAmount. After a 200 ms pause, the panel counter is
 * set to the respin number.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using System.Threading;
    using System.Threading.Tasks;
    using Controllers;
    using Monosyne;
    using Shared.Slot.WorkersInfra.Workers;
    using TelmeRia.Core.ReelNetAPI;

    public class Slot278ReSpinWorker : IWorker
    {
        private const int DelayBetweenAnimations = 200;
        private readonly Slot278PrizeGridController _grid;
        private readonly Slot278PrizeGridDataProvider _prizes;
        private readonly Slot278RespinPanelController _respinPanel;
        private readonly IResponseProvider<SpinResponse> _response;

        public Slot278ReSpinWorker(
            Slot278RespinPanelController respinPanel,
            IResponseProvider<SpinResponse> response,
            Slot278PrizeGridController grid,
            Slot278PrizeGridDataProvider prizes)
        {
            _grid = grid;
            _prizes = prizes;
            _response = response;
            _respinPanel = respinPanel;
        }
        
        public async Task DoWorkAsync(CancellationToken token)
        {
            var respinPrizes = _prizes.GetRespinIcons();
            var respinWin = _response.Current.CollapsingWinAmount;
            // With no respin icons, the collect animation is skipped, but the pause and the
            // counter update still run.
            if (respinPrizes.Count > 0)
            {
                await _grid.CollectGridValuesAsync(
                    _prizes.GetGridData(),
                    respinPrizes,
                    _prizes.GetRespinWinAmount(),
                    respinWin,
                    token);
            }
            // This is the 1-based index of the current respin. For example, with TotalReSpins 3,
            // ReSpinCount 3 gives 1, and ReSpinCount 0 gives 4, which the clamp below cuts to 3.
            var respinNumber = _response.Current.TotalReSpins - _response.Current.ReSpinCount + 1;
            if (respinNumber > _response.Current.TotalReSpins)
            {
                respinNumber = _response.Current.TotalReSpins;
            }
            await GameTimer.Wait(DelayBetweenAnimations, token: token);
            _respinPanel.UpdateCounter(respinNumber);
        }
    }
}
