/*
 * Adds the current spin's feature win to the balance through the coins controller, skipping it
 * while the free-spins condition holds; all work runs synchronously inside DoWorkAsync.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    /// <summary>
    /// Adds the feature win to the balance, but not while free spins are running.
    /// </summary>
    public class Slot276FeatureBalanceUpdatingWorker : IWorker
    {
        private readonly Slot276SlotCoinsController _coinsController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ICondition _isFreeSpinsNow;

        public Slot276FeatureBalanceUpdatingWorker(
            Slot276SlotCoinsController coinsController,
            IResponseProvider<SpinResponse> responseProvider,
            IConditionProvider conditionProvider)
        {
            _coinsController = coinsController;
            _responseProvider = responseProvider;
            // The condition object is fetched once here; its state is checked again on every
            // DoWorkAsync call.
            _isFreeSpinsNow = conditionProvider.GetCondition<ICondition>(Conditions.Slot276ConditionsConstants.IsFreeSpinsNow);
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // While free spins are running, the feature win is not credited here.
            if (!_isFreeSpinsNow.IsSatisfied())
            {
                _coinsController.UpdateBalance(_responseProvider.Current.GetFreeSpinFeaturesWin().FeatureWin);
            }
            // The token is never checked, and the returned task is already complete.
            return Task.CompletedTask;
        }
    }
}
