/*
 * Plays this slot's free-spin reel animations. Reel stops use the sequential anticipated stop
 * action with landing animation, and landing animators are told about the Stop state before that
 * action is built. Line wins run the free-spin animation for the current response followed by
 * clearing the lines. This component's own ActionLauncher drives that sequence on the frame pulse
 * and is disposed with the component.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.SlotCommon.Slot222.Config;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot214.Animations;
using TelmeRia.Slot.Slot.Slot222.Animations;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot263.Transitions
{
    internal class Slot263FreeSpinAnimationComponent : FreeSpinAnimationComponent, ILineAnimator
    {
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly ActionLauncher _actionLauncher;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly IList<int> _anticipationMaxIconForWin;

        private readonly IReelsLinesObject _renderer;

        public Slot263FreeSpinAnimationComponent(
            IResponseProvider<SpinResponse> response,
            IReelsLinesObject renderer,
            IFramePulse framePulse,
            IList<ILandingAnimator> landingAnimators,
            ISlot222AnticipationMaxIconForWinConfig anticipationMaxIconForWinConfig)
        {
            _response = response;
            _renderer = renderer;
            // Created and owned here, so Dispose releases it.
            _actionLauncher = new ActionLauncher(framePulse, null);
            // Passed unchanged as the last argument of the stop action built in
            // CreateSlotStopAction.
            _anticipationMaxIconForWin = anticipationMaxIconForWinConfig.AnticipationMaxIconForWin;
            _landingAnimators = landingAnimators;
        }

        public Task ExecuteLineActionAsync()
        {
            // Reads the response at call time, so it animates whichever spin is current when the
            // line action is requested.
            var action = CreateFreeSpinAnimation(_response.Current);

            var clearAction = new ClearLinesAction(_renderer);

            // Both actions sit in one sequence, so the lines are cleared only after the free-spin
            // animation interval has ended.
            return _actionLauncher.StartActionAsync(new SequenceInterval(action, clearAction));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Runs before the stop action is built, so the animators have processed the Stop state
            // by the time the same list is handed to that action.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Unlike the regular component, this takes the spin config and sound model from the
            // caller. FirstOrDefault passes null if no anticipator activator is registered.
            return new Slot222SequentialAnticipatedSlotStopActionWithLandingAnimation(
                0,
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                spinConfig,
                MachineEnvironment.GameConfig.AnticipationConfig,
                soundModel,
                MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
                _landingAnimators,
                true,
                _anticipationMaxIconForWin);
        }

        public override void Dispose()
        {
            // The launcher was created by this class, so it is released here, before the base
            // class disposes its own parts.
            _actionLauncher.Dispose();

            base.Dispose();
        }
    }
}
