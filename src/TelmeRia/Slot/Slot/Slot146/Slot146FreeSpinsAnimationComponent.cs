/*
 * Free-spin animation for the expandable-reel layout. It hands all scale, shake, line, fake-icon
 * and timing settings to the base component. On each stop it first passes the Stop state to the
 * landing animators it was given, and only then asks the base to build the reel stop action.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Slot.Slot146.ExpandableReel;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot146
{
    internal class Slot146FreeSpinsAnimationComponent : ExpandableReelFreeSpinsAnimationComponent
    {
        /// <summary>
        /// Holds the caller's list by reference; this class only reads it, passing it on every
        /// stop.
        /// </summary>
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot146FreeSpinsAnimationComponent(
            IList<ILandingAnimator> landingAnimators, 
            IExpandableReelScaleBgComponent scale, 
            IExpandableReelAnimation animation, 
            IExpandableReelOperation operation, 
            IReelsEffect shake, 
            int simpleLineCount, 
            int fakeIconId, 
            int timeBeforeScale, 
            int timeBetweenScale, 
            int reelOffset) : base(scale, animation, operation, shake, simpleLineCount, fakeIconId, timeBeforeScale, timeBetweenScale, reelOffset)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Runs before base.CreateSlotStopAction, so the animators have processed the Stop
            // state by the time the stop action is built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return base.CreateSlotStopAction(response, spinConfig, soundModel);
        }
    }
}
