/*
 * Builds the stop action for regular spins. It first passes the current and previous responses to
 * the regular-spin landing animators. It then creates a Slot151SlotStopActionWithManyScatters over
 * the given response's view reels with the regular spin config.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.NoWinLines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot151.Animations
{
    internal class Slot151RegularSpinAnimationComponent : NoWinLinesRegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _regularSpinsLandingAnimators;

        public Slot151RegularSpinAnimationComponent(IList<ILandingAnimator> regularSpinsLandingAnimators)
        {
            _regularSpinsLandingAnimators = regularSpinsLandingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Runs before the action is built. The animators are prepared from CurrentResponse and
            // PreviousResponse, while the action itself uses the response argument.
            BaseLandingAnimator.ProcessResponse(CurrentResponse, PreviousResponse, _regularSpinsLandingAnimators);

            // The final 1 is maxWinIconsOnReel, the per-reel cap used by IsLose. FirstOrDefault
            // yields null when no anticipator activator is registered, and engineIndex stays 0.
            return new Slot151SlotStopActionWithManyScatters(
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                GetRegularSpinConfig(),
                MachineEnvironment.GameConfig.AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
                _regularSpinsLandingAnimators,
                1
            );
        }
    }
}
