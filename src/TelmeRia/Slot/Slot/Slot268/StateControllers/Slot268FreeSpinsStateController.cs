/*
 * State controller for FreeSpin. Its enter action is whatever show action the falling-wilds
 * animation provider returns, so the entry visuals are decided by that provider.
 */
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Slot.Slot.Slot268.FreeSpin;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot268.StateControllers
{
    public class Slot268FreeSpinsStateController : StateMachineStateControllerBase
    {
        private readonly Slot268FallingWildsAnimationProvider _fallingWildsAnimationProvider;

        protected override string StateName
        {
            get { return "FreeSpin"; }
        }

        public Slot268FreeSpinsStateController(Slot268FallingWildsAnimationProvider fallingWildsAnimationProvider)
        {
            _fallingWildsAnimationProvider = fallingWildsAnimationProvider;
        }

        /// <summary>
        /// The provider is asked again on every call, so the action can reflect state at the time
        /// it is requested.
        /// </summary>
        internal override AbstractIntervalAction GetStateEnterAction()
        {
            return _fallingWildsAnimationProvider.GetShowAction();
        }
    }
}
