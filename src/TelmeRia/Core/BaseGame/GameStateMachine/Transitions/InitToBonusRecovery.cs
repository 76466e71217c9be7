/*
 * From the init state, enters bonus recovery whenever the response reports a bonus, regardless of
 * scatter or free-spin fields. The free-spin and idle init transitions all exclude bonus
 * responses.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class InitToBonusRecovery<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public InitToBonusRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> e)
        {
            return e.Response.IsBonus;
        }
    }
}
