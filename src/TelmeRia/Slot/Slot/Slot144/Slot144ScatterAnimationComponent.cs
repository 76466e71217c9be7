/*
 * Same stop-action replacement as the regular-spin component, used for the scatter path.
 * ProcessResponse runs first on the shared landing animators, and the new stop action is built
 * from the regular spin config and sounds.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot144
{
    internal class Slot144ScatterAnimationComponent : ScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot144ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Passing 1 as maxWinIconsOnReel lets IsLose count at most one more scatter for each
            // reel still to stop.
            return new Slot144SlotStopActionWithLanding(MachineEnvironment.ReelEngine,
                response.ViewReels, GetRegularSpinConfig(), MachineEnvironment.GameConfig.AnticipationConfig,
                GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _landingAnimators, 1);
        }
    }
}
