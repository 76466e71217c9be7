/*
 * Builds the slot 175 reel stop and scatter win animations for the base scatter component. The
 * stop first passes the stop state to the landing animators and then builds a
 * Slot144SlotStopActionWithLanding with the regular spin config and sounds. Scatter wins are drawn
 * by Slot137ScatterLineAction, given the icon indexes of the machine's configured scatter icons.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using TelmeRia.Slot.Slot.Slot144;
using Monosyne;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot175.Animations
{
    internal class Slot175ScatterAnimationComponent : ScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot175ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Landing animators are updated before the stop action that receives them is built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            
            return new Slot144SlotStopActionWithLanding(
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                GetRegularSpinConfig(),
                MachineEnvironment.GameConfig.AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
                _landingAnimators,
                1,
                0);
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            return new Slot137ScatterLineAction(
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                GetRegularSpinConfig(),
                "repeated",
                GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(),
                MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex).ToList());
        }
    }
}
