/*
 * Regular-spin animation for a multi-engine slot that also listens for ReelIconsChanged events. It
 * keeps the last line animation it created and ends that animation early when the reel icons
 * change. It stops the reels engine by engine, with anticipation and landing animations. The
 * listener is registered and removed together with the base subscription, so the handler acts only
 * while the component is subscribed.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot125.Animations
{
    internal class Slot125RegularSpinAnimationComponent : MultiEngineScaleRegularSpinAnimationComponent,
        Slots.Common.IListener<Slot125Events.ReelIconsChanged>
    {
        private readonly IList<ILandingAnimator> _landingAnimators;
        /// <summary>
        /// The most recent line animation. It is cleared after being ended, so a second event in a
        /// row does nothing.
        /// </summary>
        private AbstractIntervalAction _scaleAction;

        public Slot125RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Added after the base subscription and removed before the base unsubscription, so the
            // two calls mirror each other.
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public void Handle(Slot125Events.ReelIconsChanged e)
        {
            if(_scaleAction != null)
            {
                // Ends the stored line animation and drops the reference. If no line animation has
                // been created yet, the event is ignored.
                _scaleAction.End();
                _scaleAction = null;
            }
        }

        protected override Monosyne.Vector2D GetOriginShift(Monosyne.Components.GameComponent holder, int engineIndex)
        {
            // Only engine 0 is shifted, by its holder's full height on the Y axis. For a holder
            // 300 units high the shift is (0, 300); every other engine gets zero.
            if(engineIndex != 0)
            {
                return Monosyne.Vector2D.Zero;
            }
            return new Monosyne.Vector2D(0f, holder.GetSize().Height);
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            // Storing the action and returning it in one step means the caller and the event
            // handler hold the same instance.
            return _scaleAction = base.CreateLineAnimation(response, soundModelFactory);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The landing animators get the stop state before the per-engine stop actions are
            // created, and the engines then stop in series.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(
                _reelEngines, _gameConfigs,
                i =>
                    new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                        MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                        GetRegularSoundModel(),
                        MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
        }
    }
}
