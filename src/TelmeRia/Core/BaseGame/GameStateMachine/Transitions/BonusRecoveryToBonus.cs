/*
 * Moves from bonus recovery into the bonus state when the response reports a bonus.
 * BonusRecoveryToInit tests the negation, so for any one response exactly one of the two matches.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class BonusRecoveryToBonus<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public BonusRecoveryToBonus(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.IsBonus;
        }
    }
}
