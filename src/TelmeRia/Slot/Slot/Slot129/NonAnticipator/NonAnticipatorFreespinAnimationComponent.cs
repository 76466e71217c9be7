/*
 * Free-spin animation component that swaps in non-anticipating start and stop actions. Start uses
 * the free-spin sound model's start sound with the given config. Stop first passes the Stop state
 * to the landing animators and then builds a NonAnticipatorSlotStopAction from the response's view
 * reels and the caller's config and sounds.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot129.NonAnticipator
{
    internal class NonAnticipatorFreespinAnimationComponent : FreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;
        
        public NonAnticipatorFreespinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        /// <summary>
        /// Takes the start sound from FreeSpinSoundModel rather than the regular sound model, while
        /// the spin config comes from the caller.
        /// </summary>
        protected override AbstractIntervalAction CreateStartSpinAnimation(ISpinConfig spinConfig)
        {
            return new NonAnticipatorStartSpinAction(
                MachineEnvironment.ReelEngine,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.FreeSpinSoundModel.GetStartSpinSound(),
                spinConfig);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(
            SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Runs before the stop action is created, so the animators have handled the Stop state
            // by the time that action builds and reads their per-reel delays.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return new NonAnticipatorSlotStopAction(
                MachineEnvironment.ReelEngine,
                response.ViewReels, 
                spinConfig,
                soundModel,
                _landingAnimators);
        }
    }
}
