/*
 * Provides Slot205's free spin, regular spin and scatter animation components, all of which end a
 * spin with a Slot205SlotStopActionWithManyScatters. While subscribed, each component records a
 * Slot205Events.LongSpinRequested message in a flag. The next stop action it builds carries that
 * flag and then resets it, so one request lengthens exactly one stop. Before building the action,
 * each component passes the Stop state to the landing animators. Each also passes 1 as the maximum
 * win icons per reel.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Slot.Actions.Lines.Animations;
using Monosyne.Actions.Interval;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot205.Animations
{
    internal class Slot205FreeSpinAnimationComponent : FreeSpinAnimationComponent, IListener<Slot205Events.LongSpinRequested>
    {
        private readonly IList<Components.LandingAnimator.ILandingAnimator> _landingAnimators;
        /// <summary>
        /// Set by a LongSpinRequested message and cleared once a stop action has taken it. A
        /// request arriving after the action is built waits for the following stop.
        /// </summary>
        private bool _isNeedToDelay = false;

        public Slot205FreeSpinAnimationComponent(IList<Components.LandingAnimator.ILandingAnimator> landingAnimators) {
            _landingAnimators = landingAnimators;
        }

        public override void Subscribe()
        {
            // Registers for LongSpinRequested; without this call Handle is never reached and no
            // stop is delayed.
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(Core.ReelNetAPI.SpinResponse response, Core.BaseGame.Config.ISpinConfig spinConfig, Core.Sounds.IReelSoundModel soundModel) {
            // Puts the landing animators into the Stop state before the stop action that drives
            // them is created.
            Components.LandingAnimator.BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // The first anticipator activator may be null. ShowAnticipator in the single reel stop
            // action skips starting an anticipator in that case.
            var action = new Slot205SlotStopActionWithManyScatters(MachineEnvironment.ReelEngine, response.ViewReels, spinConfig, soundModel,
                MachineEnvironment.GameConfig.AnticipationConfig, MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _landingAnimators,
                1, _isNeedToDelay);
            // Reset after the flag is copied into the action, so a later spin without a new
            // request stops normally.
            _isNeedToDelay = false;
            return action;
        }

        /// <summary>
        /// Only raises the flag; the delay is applied when the next stop action is built.
        /// </summary>
        public void Handle(Slot205Events.LongSpinRequested message)
        {
            _isNeedToDelay = true;
        }
    }

    /// <summary>
    /// Handles long spins the same way as the free spin component. It takes its spin config and
    /// sound model from the regular spin settings rather than from arguments.
    /// </summary>
    internal class Slot205RegularSpinAnimationComponent : RegularSpinAnimationComponent, IListener<Slot205Events.LongSpinRequested> {
        private readonly IList<Components.LandingAnimator.ILandingAnimator> _landingAnimators;
        private bool _isNeedToDelay = false;

        public Slot205RegularSpinAnimationComponent(IList<Components.LandingAnimator.ILandingAnimator> landingAnimators) {
            _landingAnimators = landingAnimators;
        }

        public override void Subscribe()
        {
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(Core.ReelNetAPI.SpinResponse response) {
            Components.LandingAnimator.BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            var action = new Slot205SlotStopActionWithManyScatters(MachineEnvironment.ReelEngine, response.ViewReels, GetRegularSpinConfig(), GetRegularSoundModel(),
                MachineEnvironment.GameConfig.AnticipationConfig, MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _landingAnimators,
                1, _isNeedToDelay);
            _isNeedToDelay = false;
            return action;
        }

        public void Handle(Slot205Events.LongSpinRequested message)
        {
            _isNeedToDelay = true;
        }
    }

    /// <summary>
    /// Scatter variant; it builds the same stop action from the regular spin config and sounds as
    /// the regular spin component.
    /// </summary>
    internal class Slot205ScatterAnimationComponent : ScatterAnimationComponent, IListener<Slot205Events.LongSpinRequested> {
        private readonly IList<Components.LandingAnimator.ILandingAnimator> _landingAnimators;
        private bool _isNeedToDelay = false;

        public Slot205ScatterAnimationComponent(IList<Components.LandingAnimator.ILandingAnimator> landingAnimators) {
            _landingAnimators = landingAnimators;
        }

        public override void Subscribe()
        {
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(Core.ReelNetAPI.SpinResponse response) {
            Components.LandingAnimator.BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            var action = new Slot205SlotStopActionWithManyScatters(MachineEnvironment.ReelEngine, response.ViewReels, GetRegularSpinConfig(), GetRegularSoundModel(),
                MachineEnvironment.GameConfig.AnticipationConfig, MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _landingAnimators,
                1, _isNeedToDelay);
            _isNeedToDelay = false;
            return action;
        }

        public void Handle(Slot205Events.LongSpinRequested message)
        {
            _isNeedToDelay = true;
        }
    }
}
