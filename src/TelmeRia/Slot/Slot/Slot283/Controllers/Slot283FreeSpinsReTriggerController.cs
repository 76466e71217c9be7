/*
 * Free-spin start step that shows the re-trigger popup only when the IsFreeSpinsReTrigger
 * condition holds, and otherwise finishes at once.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;

namespace TelmeRia.Slot.Slot.Slot283.Controllers
{
    public class Slot283FreeSpinsReTriggerController: IFreeSpinStartController
    {
        private readonly IFreeSpinsReTriggerController _fsReTriggerController;
        private readonly ICondition _isFreeSpinsReTrigger;

        public Slot283FreeSpinsReTriggerController(IConditionProvider conditionProvider,IFreeSpinsReTriggerController fsReTriggerController)
        {
            _fsReTriggerController = fsReTriggerController;
            // The condition is looked up once here but evaluated on each ShowPopupAsync call.
            _isFreeSpinsReTrigger = conditionProvider.GetCondition<ICondition>("IsFreeSpinsReTrigger");
        }

        public Task ShowPopupAsync(CancellationToken token)
        {
            // Returns a completed task when free spins were not re-triggered, so callers can
            // always await the result.
            return _isFreeSpinsReTrigger.IsSatisfied() ? _fsReTriggerController.ShowPopupAsync(token) : Task.CompletedTask;
        }
    }
}
