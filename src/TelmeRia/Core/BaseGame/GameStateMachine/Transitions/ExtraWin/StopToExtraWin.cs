using System;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin
{
    /// <summary>
    /// From the reel stop to a win celebration, when the condition on the current and previous responses holds (e.g. a regular spin).
    /// </summary>
    public class StopToExtraWin<TResponse> : ExtraWinTransition<TResponse> where TResponse : SpinResponse
    {
        private readonly ICondition<TResponse, TResponse> _condition;

        public StopToExtraWin(AbstractState targetState, ResponseHolder<TResponse> responseHolder,
            Func<ExtraWinType, bool> winTypePredicate, ICondition<TResponse, TResponse> condition)
            : base(targetState, responseHolder, winTypePredicate)
        {
            _condition = condition;
        }

        protected override bool ResponseCondition(TResponse response)
        {
            return _condition.IsSatisfied(response, PreviousResponse);
        }
    }
}
