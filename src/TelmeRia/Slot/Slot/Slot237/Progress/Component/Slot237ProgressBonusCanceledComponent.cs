/*
 * Refreshes the accumulator progress when a bonus is cancelled: the listener receives
 * SlotEvents.BonusCanceled and asks the shared progress controller for a synchronous update.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress.Component {
    using Shared.Slot.Components.ProgressAccumulator;
    using Slots.Common;
    using Components;
    using Shared.Slot.Events;

    /// <summary>
    /// Реагирование клиента на событие отмены бонуса
    /// </summary>
    public class Slot237ProgressBonusCanceledComponent : ListenerSlotComponent, IListener<SlotEvents.BonusCanceled> {
        private readonly IProgressController _progressController;

        public Slot237ProgressBonusCanceledComponent(IProgressController progressController) {
            _progressController = progressController;
        }

        /// <summary>
        /// The event payload is not read; the cancellation itself is the trigger.
        /// </summary>
        public void Handle(SlotEvents.BonusCanceled message) {
            _progressController.UpdateProgress();
        }
    }                
}
