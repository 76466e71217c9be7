/*
 * Pushes the progress value stored for the current bet and free-spin mode into the progress
 * panels. The mode comes from the current spin response and the bet id from the feature manager,
 * and together they select an item from the progress data. The panels are updated only outside
 * free spins, and only when an item with a value is found.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Progressive;
using TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276ProgressReducingWorker : IWorker
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly GameFeatureManager _featureManager;
        private readonly Slot276ProgressPanelsViewController _progressPanelsViewController;
        private readonly Slot276ProgressDataProvider _progressDataProvider;
        private readonly ICondition _isFreeSpins;

        public Slot276ProgressReducingWorker(
            IResponseProvider<SpinResponse> responseProvider,
            GameFeatureManager featureManager,
            Slot276ProgressPanelsViewController progressPanelsViewController,
            Slot276ProgressDataProvider progressDataProvider,
            IConditionProvider conditionProvider)
        {
            _responseProvider = responseProvider;
            _featureManager = featureManager;
            _progressPanelsViewController = progressPanelsViewController;
            _progressDataProvider = progressDataProvider;
            _isFreeSpins = conditionProvider.GetCondition<ICondition>("IsFreeSpinsNow");
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            var freeSpinMode = _responseProvider.Current.freeSpinModeId;

            // The lookup can return null; the ?. below turns that into a missing value instead of
            // throwing.
            var betProgressItem = _progressDataProvider.GetData().GetCurrentProgressItemByBetById(
                _featureManager.BetId,
                freeSpinMode);

            var huntValue = betProgressItem?.value;

            // Example: mode 2 with an item value of 3, outside free spins, calls SetProgress(2,
            // 3). A missing item, a null value or a satisfied free-spin condition skips the
            // update.
            if (_isFreeSpins.IsSatisfied() || !huntValue.HasValue)
                return Task.CompletedTask;

            _progressPanelsViewController.SetProgress(freeSpinMode, huntValue.Value);

            return Task.CompletedTask;
        }
    }
}
