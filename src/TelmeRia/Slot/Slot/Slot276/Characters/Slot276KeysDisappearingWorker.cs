/*
 * Disables the progress panels while the condition registered as
 * "IsFreeSpinsStartOrFreeSpinsOrEnd" holds. The worker never enables them again; when the
 * condition fails, it changes nothing and completes at once.
 */
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276KeysDisappearingWorker : IWorker
    {
        private readonly Slot276ProgressPanelsViewController _progressPanelsViewController;
        private readonly ICondition _isFreeSpinsNow;

        public Slot276KeysDisappearingWorker(
            Slot276ProgressPanelsViewController progressPanelsViewController,
            IConditionProvider conditionProvider)
        {
            _progressPanelsViewController = progressPanelsViewController;
            _isFreeSpinsNow = conditionProvider.GetCondition<ICondition>("IsFreeSpinsStartOrFreeSpinsOrEnd");
        }

        public Task DoWorkAsync(System.Threading.CancellationToken token)
        {
            // The condition object is fetched once in the constructor, but it is evaluated again
            // on each run.
            if (_isFreeSpinsNow.IsSatisfied())
            {
                _progressPanelsViewController.Enable(false);
            }

            return Task.CompletedTask;
        }
    }
}
