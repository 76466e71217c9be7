/*
 * Follows the same flow as the regular spin component, but for scatter spins. The scatter landing
 * animators process the responses, and the stop action takes its spin config from MultiEngineUtils
 * for the current slot state.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.NoWinLines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot151.Animations
{
    internal class Slot151ScatterAnimationComponent : NoWinLinesScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _scatterLandingAnimators;
        
        public Slot151ScatterAnimationComponent(IList<ILandingAnimator> scatterLandingAnimators)
        {
            _scatterLandingAnimators = scatterLandingAnimators;
        }
        
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            BaseLandingAnimator.ProcessResponse(CurrentResponse, PreviousResponse, _scatterLandingAnimators);

            // The sound model is still the regular one, and maxWinIconsOnReel is 1, as in the
            // regular spin component.
            return new Slot151SlotStopActionWithManyScatters(
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                MultiEngineUtils.GetSpinConfig(MachineEnvironment.SlotState, MachineEnvironment.GameConfig),
                MachineEnvironment.GameConfig.AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
                _scatterLandingAnimators,
                1
            );
        }
    }
}
