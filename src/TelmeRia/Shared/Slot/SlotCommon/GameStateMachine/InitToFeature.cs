/*
 * A transition whose response test accepts every ResponseEvent of TResponse, so it passes any such
 * event. The target state and response holder go straight to RepostResponseTransition.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine
{
    public class InitToFeature<TResponse> : RepostResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        public InitToFeature(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(TelmeRia.Core.BaseGame.GameStateMachine.Events.ResponseEvent<TResponse> re)
        {
            return true;
        }
    }
}
