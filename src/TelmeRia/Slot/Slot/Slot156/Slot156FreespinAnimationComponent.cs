/*
 * Drives the free-spin reel animations. It stops the reels one by one with landing animations, and
 * it attaches a lazily built animation to the long-free-spin-to-stop transition: the free-spins
 * stop animation, then a fixed pause. The slot-specific state machine is fetched and cached in
 * GetStateMachineInternal, and Initialize reads that cached value.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot156
{
    internal class Slot156FreespinAnimationComponent : FreeSpinAnimationComponent
    {
        private const int AfterExplosionPauseDuration = 1000;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private Slot156GameStateMachine<SpinResponse> _stateMachine;

        public Slot156FreespinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();

            // The delegate is stored on the transition and is called with the current and previous
            // responses when that transition plays.
            _stateMachine.LongFreeSpinToStop.SetLazyAnimation(LongFreeSpinToStopAnimation);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, TelmeRia.Core.Sounds.IReelSoundModel soundModel)
        {
            // The landing animators are prepared against the Stop state before the stop action
            // that uses them is created.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Engine index 0 is passed together with the first anticipator activator, if any.
            // Anticipation is on and no start-anticipation sound is given.
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(0, MachineEnvironment.ReelEngine, response.ViewReels, spinConfig,
                      MachineEnvironment.GameConfig.AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _landingAnimators, true, null);
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // The assignment both caches the machine for Initialize and returns it to the base
            // class.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot156GameStateMachine<SpinResponse>>();
        }

        private AbstractIntervalAction LongFreeSpinToStopAnimation(SpinResponse current, SpinResponse previous)
        {
            // The actions run in series, so the pause starts only after the stop-free-spins
            // animation has finished.
            return new SeriesAction(
            MakeRequestToStopFreeSpinsAnimation(current, previous),
            new EmptyIntervalAction(AfterExplosionPauseDuration));
        }
    }
}
