/*
 * Supplies the animation for the transition from the end of free spins back to idle. It plays the
 * reel multiplier controller's reset animation as is, with no other steps. The transition is
 * looked up by the EndOfFreeSpins and Idle state pair.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Slot.Slot262.ReelMultiplier;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot262.TransitionControllers.FreeSpins
{
    internal class Slot262EndFreeSpinsTransitionController : TransitionControllerBase
    {
        private readonly ISlot262ReelMultiplierController _multiplierController;

        public Slot262EndFreeSpinsTransitionController(ISlot262ReelMultiplierController multiplierController)
        {
            _multiplierController = multiplierController;
        }

        internal override AbstractIntervalAction BuildTransitionAction() => _multiplierController.GetMultiplierResetAnimation();

        protected override TransitionIndex GetTransitionIndex() =>
            TransitionIndex.FromType<EndFreeSpinToIdle<SpinResponse>>("EndOfFreeSpins", "Idle");
    }
}
