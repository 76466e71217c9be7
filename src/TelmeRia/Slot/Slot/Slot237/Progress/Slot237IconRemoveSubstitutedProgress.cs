/*
 * Clears substituted icons as one progress step through the substitute logic (with the shown
 * implementation: it stops all reel animations and removes substitute entities), then reports
 * completion.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress {
    using Shared.Slot.Components.ProgressAccumulator;
    using Monosyne;
    using Slot237.Progress.Data;
    using Slot237.Progress.Substitute;
    using System.Threading;
    using System.Threading.Tasks;
    using Slots.Common.Helpers;

    /// <summary>
    /// Сброс анимаций заменяемых иконок
    /// </summary>
    public class Slot237IconRemoveSubstitutedProgress : IProgress<Slot237ProgressData> {
        private readonly ISubstituteLogic _substituteLogic;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Slot237IconRemoveSubstitutedProgress(ISubstituteLogic substituteLogic) {
            _substituteLogic = substituteLogic;
        }

        /// <inheritdoc />
        public void SetProgress(Slot237ProgressData data) { }

        /// <inheritdoc />
        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token) {
            // The removal happens synchronously before any task is returned, so the token cannot
            // prevent it. The returned task is an already finished one wrapped with the token.
            _substituteLogic.RemoveSubstitutedIcons();
            return Task.FromResult(1).WithCancellation(token);
        }
    }
}
