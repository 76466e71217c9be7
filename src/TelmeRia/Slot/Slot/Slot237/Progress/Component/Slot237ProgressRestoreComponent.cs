/*
 * Brings progress up to date once, when the component is initialized, so the accumulators show the
 * current state without waiting for a later spin or bonus event.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress.Component {
    using Shared.Slot.Components.ProgressAccumulator;
    using Components;

    /// <summary>
    /// Клиентский компонент обновления прогресса при инициализации
    /// </summary>
    public class Slot237ProgressRestoreComponent : SlotComponent {
        private readonly IProgressController _progressController;

        public Slot237ProgressRestoreComponent(IProgressController progressController) {
            _progressController = progressController;
        }

        /// <inheritdoc />    
        public override void Initialize() {
            // Base initialization runs first, then the update.
            base.Initialize();
            _progressController.UpdateProgress();
        }
    }
}
