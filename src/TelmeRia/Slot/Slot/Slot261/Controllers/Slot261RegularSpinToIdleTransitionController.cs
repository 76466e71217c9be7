/*
 * Supplies the action played on the RegularSpin to Idle transition. That action is the win-line
 * presentation, in its silent autospin form during autospins and its full form otherwise.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Common.Infra;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot261.Controllers
{
    public class Slot261RegularSpinToIdleTransitionController : TransitionControllerBase
    {
        private readonly WinLineActionFactory _winLineFactory;
        private readonly ISlotStateProvider _stateProvider;

        public Slot261RegularSpinToIdleTransitionController(
            WinLineActionFactory winLineFactory,
            ISlotStateProvider stateProvider)
        {
            _winLineFactory = winLineFactory;
            _stateProvider = stateProvider;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The choice is made each time the action is built, so turning autospins on or off
            // between spins changes the next transition.
            return _winLineFactory.Create(_stateProvider.IsAutospins ? WinLineActionType.AutospinNoSound : WinLineActionType.Full);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Binds this controller to the RegularSpinToIdle transition between the "RegularSpin"
            // and "Idle" states.
            return TransitionIndex.FromType<RegularSpinToIdle<SpinResponse>>("RegularSpin", "Idle");
        }
    }
}
