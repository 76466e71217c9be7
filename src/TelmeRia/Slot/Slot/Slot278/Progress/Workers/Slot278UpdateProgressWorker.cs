/*
 * Updates the shared progress display and then, only when a super feature is starting, highlights
 * the global progress. Both steps are awaited in that order.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot278.Progress.Controllers;

namespace TelmeRia.Slot.Slot.Slot278.Progress.Workers
{
    public class Slot278UpdateProgressWorker : IWorker
    {
        private readonly IProgressController _progressController;
        private readonly Slot278GlobalProgressController _globalProgressController;
        private readonly ICondition _isAnySuperFeatureCondition;

        public Slot278UpdateProgressWorker(
            IProgressController progressController,
            Slot278GlobalProgressController globalProgressController,
            IConditionProvider conditionProvider)
        {
            _progressController = progressController;
            _globalProgressController = globalProgressController;
            // The condition is looked up once here under the key "IsAnySuperFeatureStart" and then
            // evaluated on each run.
            _isAnySuperFeatureCondition = conditionProvider.GetCondition<ICondition>("IsAnySuperFeatureStart");
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            await _progressController.UpdateProgressAsync(token);
            
            // Checked after the update completes, so the highlight plays on the already updated
            // values.
            if (_isAnySuperFeatureCondition.IsSatisfied())
            {
                await _globalProgressController.HighlightProgressAsync(token);
            }
        }
    }
}
