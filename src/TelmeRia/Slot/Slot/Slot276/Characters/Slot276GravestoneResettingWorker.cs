/*
 * Worker step that recomputes the by-bet progressive state for the bet id currently held by the
 * game feature manager. The bet is read at run time, so a bet change made before this step is
 * reflected in the progress it shows.
 */
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Progressive;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276GravestoneResettingWorker : IWorker
    {
        private readonly Slot276ProgressiveByBetController _progressiveByBetController;
        private readonly GameFeatureManager _featureManager;

        public Slot276GravestoneResettingWorker(
            Slot276ProgressiveByBetController progressiveByBetController,
            GameFeatureManager featureManager)
        {
            _progressiveByBetController = progressiveByBetController;
            _featureManager = featureManager;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _progressiveByBetController.UpdateProgress(_featureManager.BetId);
            return Task.CompletedTask;
        }
    }
}
