/*
 * Turns a player's scatter-game selection into a free-spins GameSelected result. It awaits the
 * server request for that selection and builds the result from the returned scatter infos. It then
 * writes the selected free-spin count into the shared current spin response and marks free spins
 * as beginning. Cancellation is checked before any of that writing, so a cancelled selection
 * leaves the shared response unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ScatterGameSelector;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame
{
    public class Slot277ScatterGameDataProvider
    {
        private readonly Slot277ScatterGameRequestor _scatterGameRequestor;
        private readonly IResponseProvider<SpinResponse> _spinResponseProvider;

        public Slot277ScatterGameDataProvider(Slot277ScatterGameRequestor scatterGameRequestor,
            IResponseProvider<SpinResponse> spinResponseProvider)
        {
            _scatterGameRequestor = scatterGameRequestor;
            _spinResponseProvider = spinResponseProvider;
        }

        public async Task<GameSelected> GetDataAsync(int selection, CancellationToken token)
        {
            var response = await _scatterGameRequestor.DoScatterGameRequestAsync(selection, token);
            token.ThrowIfCancellationRequested();

            var gameSelected = new GameSelected(response.ScatterInfos, selection)
            {
                Type = FeaturedType.FreeSpins
            };
            // TotalWin is set to the free-spin count, not to a money amount.
            gameSelected.TotalWin = gameSelected.SelectedInfo.FreeSpinCount;
            
            int freeSpinsCount = gameSelected.SelectedInfo.FreeSpinCount;
            // Current is changed in place, so every reader of this provider sees the new free-spin
            // counts and the begin flag.
            var reelResponse = _spinResponseProvider.Current;
            reelResponse.CurrentFreeSpins = freeSpinsCount;
            reelResponse.TotalFreeSpins = freeSpinsCount;
            reelResponse.FreeSpins.Count = freeSpinsCount;
            reelResponse.FreeSpins.IsBegin = true;
            
            return gameSelected;
        }
    }
}
