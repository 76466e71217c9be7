/*
 * Runs the scatter bonus. It fetches the server response and builds a WheelOfFortuneResult from
 * it, then shows the wheel with the server's progressive multipliers and spins it to the chosen
 * sector. The result is built before any animation, so an interrupted show still returns the
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot263.Wheel;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    internal class Slot263ScatterGameController : IScatterGameController
    {
        private readonly IList<Slot263WheelSector> _wheelPrizes;
        
        private readonly IWheelOfFortuneDataProvider _provider;
        private readonly IWheelOfFortuneController _wheel;

        public Slot263ScatterGameController(
            IWheelOfFortuneDataProvider provider,
            IWheelOfFortuneController wheel,
            IWheelOfFortuneConfig config)
        {
            _wheel = wheel;
            _provider = provider;
            // PlayAsync indexes this list by scatter.Choose, so it must hold an entry for every
            // index the server can pick; a null entry gives JackpotId -1.
            _wheelPrizes = config.WheelOfFortuneConfig.SectorPrizes;
        }

        public async Task<WheelOfFortuneResult> PlayAsync()
        {
            var scatter = await _provider.GetResponseAsync();
            // GetPrizes runs before scatter is read below, so a null response fails here with
            // InvalidOperationException and not with a NullReferenceException.
            var prizes = GetPrizes(scatter);
            var result = new WheelOfFortuneResult
            {
                Choose = scatter.Choose,
                WinType = scatter.WinType,
                TotalWin = (long) scatter.TotalWin,
                IsJackpotWon = scatter.JackpotWon,
                JackpotId = _wheelPrizes[scatter.Choose]?.Value ?? -1
            };

            // Cancelling the show or the rotation is swallowed, so the caller still receives the
            // result built above.
            try
            {
                await _wheel.ShowAsync(prizes);
                await _wheel.RotateAsync(scatter.Choose, scatter.JackpotWon);
            }
            catch (OperationCanceledException)
            {
            }

            return result;
        }

        private IList<double> GetPrizes(ScatterResponse response)
        {
            if (response?.ScatterInfos == null)
            {
                throw new InvalidOperationException("Server did not provide prizes for scatter game!");
            }
            // Yields one multiplier per entry, in server order, and ShowAsync receives them in
            // that order.
            return response.ScatterInfos.Select(x => x.ProgressiveMultiplier).ToList();
        }
    }
}
