/*
 * Wheel-of-fortune popup loaded from the scatter scene resource. OnInitialize finds the wheel, the
 * indicator and three sound nodes by id. The other methods drive these nodes through state machine
 * events: a click sound on each sector change, a show sequence with background sound, and a finish
 * sequence that plays a win sound, waits DelayBeforeHide, hides the scene and closes the popup.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Slot.Slot.Slot263.Scatter;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    [SlotResource("slot/popups/scatter/scene.object")]
    internal class Slot263WheelOfFortunePopup : PopupV3Layout<Unit>, IWheelOfFortunePopup
    {
        /// <summary>
        /// Passed to GameTimer.Wait as the pause between the win events and hiding.
        /// </summary>
        private const int DelayBeforeHide = 2000;
        private ControlNode _indicator;
        private ControlNode _winSound;
        private ControlNode _clickSound;
        private ControlNode _backgroundSound;
        public AbstractNode Wheel { get; private set; }

        public Slot263WheelOfFortunePopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            Wheel = _sceneObject.FindById<AbstractNode>("wheel");
            _indicator = _sceneObject.FindById<ControlNode>("indicator");
            _backgroundSound = _sceneObject.FindById<ControlNode>("sound_background");
            _clickSound = _sceneObject.FindById<ControlNode>("spin_sound");
            _winSound = _sceneObject.FindById<ControlNode>("win_sound");
        }

        public void PlayClickSound()
        {
            // Posting stop before play restarts the click sound on every sector change.
            _clickSound.PostStateMachineEvent("stop");
            _clickSound.PostStateMachineEvent("play");
        }

        public Task ShowAsync()
        {
            // Only the background sound is null-checked; the other sound nodes are used directly.
            _backgroundSound?.PostStateMachineEvent("play");
            _sceneObject.PostStateMachineEvent("show");
            
            // Completes at once, because the show event is posted but not awaited.
            return Task.CompletedTask;
        }

        public async Task FinishAsync(bool isJackpotWon)
        {
            _cancelationToken.ThrowIfCancellationRequested();
            {
                // isJackpotWon selects between the jackpot_win and coins_win events on the same
                // win sound node.
                _winSound.PostStateMachineEvent(isJackpotWon ? "jackpot_win" : "coins_win");
                _indicator.PostStateMachineEvent("win");

                // Waits on the popup's frame pulse, and the popup's token can cancel the wait.
                await GameTimer.Wait(DelayBeforeHide, FramePulse, _cancelationToken);

                _cancelationToken.ThrowIfCancellationRequested();
                await _sceneObject.PostStateMachineEventAsync("hide");
            }

            // Reached only after hide completes; a cancellation above throws before this line.
            Close();
        }
    }
}
