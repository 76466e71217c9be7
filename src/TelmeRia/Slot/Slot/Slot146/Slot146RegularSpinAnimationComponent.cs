/*
 * Regular-spin component for slot 146 that runs the landing animators against the Stop state
 * before the expandable reel stop action is built.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.NoWinLines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Slot.Slot146.ExpandableReel;
using Monosyne.Actions.Interval;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot146
{
    internal class Slot146RegularSpinAnimationComponent : ExpandableReelRegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot146RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators, IExpandableReelScaleBgComponent scale, IExpandableReelAnimation animation, IExpandableReelOperation operation, IReelsEffect shake, int simpleLineCount, int fakeIconId, int timeBeforeScale, int timeBetweenScale, int reelOffset)
            : base(scale, animation, operation, shake, simpleLineCount, fakeIconId, timeBeforeScale, timeBetweenScale, reelOffset)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            // Runs before base.CreateSlotStopAction so the landing animators have processed the
            // response before the stop action exists.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return base.CreateSlotStopAction(r);
        }
    }
}
