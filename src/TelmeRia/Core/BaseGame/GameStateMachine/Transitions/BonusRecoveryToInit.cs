/*
 * Returns from bonus recovery to the init state when the response has no bonus. It keeps the
 * default repost, so after finishing the same current response is sent to the root again for the
 * entered state to evaluate.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class BonusRecoveryToInit<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public BonusRecoveryToInit(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return !re.Response.IsBonus;
        }
    }
}
