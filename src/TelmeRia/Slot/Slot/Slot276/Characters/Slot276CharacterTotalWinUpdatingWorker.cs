/*
 * Worker step that passes the feature win of the current response's free-spin features to the
 * coins controller as the total win. It completes synchronously.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterTotalWinUpdatingWorker : IWorker
    {
        private readonly Slot276SlotCoinsController _coinsController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot276CharacterTotalWinUpdatingWorker(
            Slot276SlotCoinsController coinsController,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _coinsController = coinsController;
            _responseProvider = responseProvider;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _coinsController.UpdateTotalWin(_responseProvider.Current.GetFreeSpinFeaturesWin().FeatureWin);
            return Task.CompletedTask;
        }
    }
}
