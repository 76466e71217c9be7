using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Controllers;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers
{
    /// <summary>
    /// The free spins start controller of a slot whose free spins can be re-triggered: while
    /// "IsFreeSpinsReTrigger" holds it shows the re-trigger popup, otherwise the start popup of the
    /// start controller it wraps.
    /// </summary>
    public class FreeSpinsStartWithReTriggerController : IFreeSpinStartController
    {
        private readonly IFreeSpinStartController _startController;
        private readonly IFreeSpinsReTriggerController _reTriggerController;
        private readonly ICondition _isFreeSpinsReTrigger;

        public FreeSpinsStartWithReTriggerController(IFreeSpinStartController startController,
            IFreeSpinsReTriggerController reTriggerController, IConditionProvider conditionProvider)
        {
            _startController = startController;
            _reTriggerController = reTriggerController;
            _isFreeSpinsReTrigger = conditionProvider.GetCondition<ICondition>(ConditionConstants.IsFreeSpinsReTrigger);
        }

        public Task ShowPopupAsync(CancellationToken token)
        {
            return _isFreeSpinsReTrigger.IsSatisfied()
                ? _reTriggerController.ShowPopupAsync(token)
                : _startController.ShowPopupAsync(token);
        }
    }
}
