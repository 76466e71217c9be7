/*
 * Supplies the action played on the conditional-response transition from the "Stop" state to the
 * "Wheel" state. The action is fetched from the injected provider each time the transition is
 * built.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot263.Transitions
{
    public class Slot263StopWheelTransitionController : TransitionControllerBase
    {
        /// <summary>
        /// nameof yields the literal "Wheel", used as the target state name in the transition
        /// index.
        /// </summary>
        private const string Wheel = nameof(Wheel);
        private readonly ISlotActionProvider _actionProvider;
       

        public Slot263StopWheelTransitionController(ISlotActionProvider actionProvider)
        {
            _actionProvider = actionProvider;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            return _actionProvider.GetAction();
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("Stop", Wheel);
        }
    }
}
