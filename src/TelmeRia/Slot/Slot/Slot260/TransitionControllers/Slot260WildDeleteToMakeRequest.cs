/*
 * Registers the DeleteWilds-to-MakeRequest transition under the IdleToMakeRequest transition type.
 * It reuses the state machine's idle-to-make-request action, so leaving DeleteWilds behaves like
 * starting a request from idle.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot260.TransitionControllers
{
    public class Slot260WildDeleteToMakeRequest : TransitionControllerBase
    {
        private readonly IGameStateMachine<SpinResponse> _stm;

        public Slot260WildDeleteToMakeRequest(IGameStateMachine<SpinResponse> stm)
        {
            _stm = stm;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            return _stm.GetIdleToMakeRequest().TransitionAction;
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<IdleToMakeRequest>("DeleteWilds", "MakeRequest");
        }
    }
}
