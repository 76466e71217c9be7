/*
 * Refreshes accumulator progress when a progressive bonus completes, by passing
 * SlotEvents.ProgressiveBonusCompleted on to the shared progress controller's synchronous update,
 * just as the cancelled-bonus listener does.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress.Component {
    using Shared.Slot.Components.ProgressAccumulator;
    using Slots.Common;
    using Components;
    using Shared.Slot.Events;

    /// <summary>
    /// Реагирование клиента на событие выполнения прогрессива в бонусе
    /// </summary>
    public class Slot237ProgressBonusCompletedComponent : ListenerSlotComponent, IListener<SlotEvents.ProgressiveBonusCompleted> {
        private readonly IProgressController _progressController;

        public Slot237ProgressBonusCompletedComponent(IProgressController progressController) {
            _progressController = progressController;
        }

        /// <summary>
        /// The message contents are not read; each such event causes one update.
        /// </summary>
        public void Handle(SlotEvents.ProgressiveBonusCompleted message) {
            _progressController.UpdateProgress();
        }
    }             
}
