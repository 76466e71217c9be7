/*
 * Serializes updates to the spin-progress display behind a one-slot semaphore, so a bet-state
 * change and a state update never run at the same time, and ties each wait to the current stage's
 * cancellation token. SetCurrentBetStateAsync also switches the footer to busy while it works and
 * back to idle only if the stage was not cancelled. Cancellation is swallowed in both async
 * methods, so callers see a normal completion.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot261.Progress;
using TelmeRia.Slot.Slot.Slot261.SpinProgress;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot261
{
    public class Slot261ProgressFacade
    {
        private readonly Slot261ProgressController _progressController;
        private readonly Slot261SpinProgressController _spinProgressController;
        private readonly GameFeatureManager _betManager;
        private readonly IStageHolder _stageHolder;
        private readonly ISpinStopFooter _footer;

        /// <summary>
        /// Initial count 1: only one of the two async methods holds it at a time; the other waits
        /// in WaitAsync.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new(1);

        public Slot261ProgressFacade(Slot261ProgressController progressController, Slot261SpinProgressController spinProgressController,
            GameFeatureManager betManager, IStageHolder stageHolder, ISpinStopFooter footer)
        {
            _progressController = progressController;
            _spinProgressController = spinProgressController;
            _betManager = betManager;
            _stageHolder = stageHolder;
            _footer = footer;
        }

        public async Task SetCurrentBetStateAsync()
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            _footer.ToBusySpin();
            // Set only after WaitAsync succeeds, so a cancelled wait does not release a slot it
            // never took and raise the count above one.
            var acquired = false;

            try
            {
                await _semaphore.WaitAsync(token);
                acquired = true;
                // Reads the stage token again instead of using the captured one; if the current
                // stage changes between the wait and this call, the two tokens differ.
                await _spinProgressController.SetBetStateAsync(_betManager.FeatureValue,
                    _stageHolder.CurrentStage.StageCancellationToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                if (acquired)
                    _semaphore.Release();
            }

            // Uses the token captured before the wait, so when that stage is cancelled the footer
            // stays in the busy state set above.
            if(!token.IsCancellationRequested)
                _footer.ToIdleSpin();
        }

        public async Task UpdateStateAsync()
        {
            var acquired = false;

            try
            {
                var token = _stageHolder.CurrentStage.StageCancellationToken;

                await _semaphore.WaitAsync(token);
                acquired = true;
                await _spinProgressController.UpdateStateAsync(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                if (acquired)
                    _semaphore.Release();
            }
        }

        public void SetEnabled(bool value)
        {
            _progressController.SetEnabled(value);
            _spinProgressController.SetEnabled(value);
        }

        /// <summary>
        /// Takes no lock, so it can run while one of the async methods holds the semaphore.
        /// </summary>
        public void UpdateSpinProgressData()
        {
            _spinProgressController.UpdateModel();
        }
    }
}
