/*
 * Bonus-round animation component whose slot-stop step is a NonAnticipatorSlotStopAction. It
 * builds that action from the reel engine, the response's view reels, the regular spin config and
 * sounds, and the landing animators. Unlike the free-spin, regular and scatter variants, it does
 * not call BaseLandingAnimator.ProcessResponse before building the stop action.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot129.NonAnticipator
{
    internal class NonAnticipatorBonusAnimationComponent : BonusAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public NonAnticipatorBonusAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            return new NonAnticipatorSlotStopAction(
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                GetRegularSpinConfig(),
                GetRegularSoundModel(),
                _landingAnimators);
        }
    }
}
