/*
 * Shows the player's progress inside the current level as a row of lit items, using only the level
 * part of the global progress data. The item control is built lazily from the scene node
 * "progress_bonus" on first use, so the scene must be loaded by then. Denomination crossing events
 * enable or disable the items, SetProgressAsync animates to the new value and then pauses, and
 * Dispose detaches the event handler.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;
using TelmeRia.Slot.Slot.Slot278.Progress.Data;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot278.Progress.Controllers
{
    public class Slot278CurrentLevelProgressController : TelmeRia.Shared.Slot.Components.ProgressAccumulator.IProgress<Slot278GlobalProgressData>, IDisposable
    {
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IFramePulse _framePulse;
        private readonly Slot268DenominationController _denominationController;

        private readonly Lazy<Slot278ProgressUiControl> _uiControl;

        public Slot278CurrentLevelProgressController(
            ISlotSceneProvider sceneProvider,
            IFramePulse framePulse,
            Slot268DenominationController denominationController)
        {
            _sceneProvider = sceneProvider;
            _framePulse = framePulse;
            _denominationController = denominationController;

            _uiControl = new Lazy<Slot278ProgressUiControl>(CreateProgress);

            // Stays subscribed until Dispose removes it; the handler creates the item control if
            // it does not exist yet.
            _denominationController.CrossedDenomination += OnDenominationCrossed;
        }

        private void OnDenominationCrossed(bool crossed)
        {
            _uiControl.Value.SetEnabled(crossed);
        }
        
        private Slot278ProgressUiControl CreateProgress() {
            return new Slot278ProgressUiControl(_sceneProvider.SlotScene.FindById<ControlNode>("progress_bonus"));
        }

        public void SetProgress(Slot278GlobalProgressData data)
        {
            // Starts the item update without waiting for it, and without the fill-to-full step
            // that SetProgressAsync adds for a new level.
            _uiControl.Value.SetProgressAsync(data.CurrentLevelProgress.Value, CancellationToken.None);
        }

        public async Task SetProgressAsync(Slot278GlobalProgressData data, CancellationToken token)
        {
            // IsNew means the level progress wrapped past the level size. Example with size 5,
            // going from 4 to 1: passing Size first lights every item, then the count drops back
            // to 1.
            if (data.CurrentLevelProgress.IsNew)
            {
                await _uiControl.Value.SetProgressAsync(data.CurrentLevelProgress.Size, token);
            }
            
            await _uiControl.Value.SetProgressAsync(data.CurrentLevelProgress.Value, token);

            // The task completes only after this extra wait of 500 on the frame pulse, and the
            // wait also receives the token.
            await GameTimer.Wait(500, _framePulse, token);
        }

        public void Dispose()
        {
            _denominationController.CrossedDenomination -= OnDenominationCrossed;
        }
    }
}
