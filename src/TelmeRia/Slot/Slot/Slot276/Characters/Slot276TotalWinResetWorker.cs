/*
 * Resets the footer's total win to zero when the condition registered as
 * "IsRegularSpinModerOrFsStartOrFirstSpinMultipleFeature" holds, and leaves it untouched
 * otherwise. The check is made on each run, and the worker completes synchronously.
 */
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276TotalWinResetWorker : IWorker
    {
        private readonly Slot276SlotCoinsController _coinsController;
        private readonly ICondition _isRegularSpinModeOrFsStartOrFirstSpinMultipleFeature;

        public Slot276TotalWinResetWorker(
            Slot276SlotCoinsController coinsController,
            IConditionProvider conditionProvider,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _coinsController = coinsController;
            _isRegularSpinModeOrFsStartOrFirstSpinMultipleFeature = conditionProvider.GetCondition<ICondition>("IsRegularSpinModerOrFsStartOrFirstSpinMultipleFeature");
        }

        public Task DoWorkAsync(System.Threading.CancellationToken token)
        {
            if (_isRegularSpinModeOrFsStartOrFirstSpinMultipleFeature.IsSatisfied())
                _coinsController.UpdateTotalWin(0);
            return Task.CompletedTask;
        }
    }
}
