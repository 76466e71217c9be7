/*
 * Runs the asynchronous progress update as a runner step and holds the awaiter open until the
 * update finishes. AddRef before the first await and Release after it bracket the work. The update
 * uses the cancellation token of the stage that is current at call time.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress.Component {
    using Shared.Slot.Components.ProgressAccumulator;
    using Components;
    using Core;
    using Slots.Common.StagesBase;
    using System;
    using Slots.Common.Helpers;

    /// <summary>
    /// Клиентский компонент запуска обновления прогресса
    /// </summary>
    public class Slot237ProgressRunnerComponent : SlotComponent, IRunnerComponent {
        private readonly IProgressController _progressController;
        private readonly IStageHolder _stageHolder;

        public Slot237ProgressRunnerComponent(IProgressController progressController, IStageHolder stageHolder) {
            _progressController = progressController;
            _stageHolder = stageHolder;
        }

        /// <inheritdoc />    
        public async void Run(Awaiter<bool> awaiter) {
            awaiter.AddRef();
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            // When the stage is cancelled, OperationCanceledException is swallowed so that Release
            // below still runs and the awaiter is not left held.
            try {
                await _progressController.UpdateProgressAsync(token);
            } catch (OperationCanceledException) {
                // Ignore
            }

            awaiter.Release();
        }
    }
}
