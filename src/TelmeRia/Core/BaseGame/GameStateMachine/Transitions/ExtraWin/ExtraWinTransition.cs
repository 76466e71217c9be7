using System;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin
{
    /// <summary>
    /// Goes to a win celebration state (BigWin, MegaWin, SuperWin) when the response's win type is the
    /// one the predicate picks and ResponseCondition holds.
    /// </summary>
    public class ExtraWinTransition<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        private readonly Func<ExtraWinType, bool> _winTypePredicate;

        public ExtraWinTransition(AbstractState targetState, ResponseHolder<TResponse> responseHolder,
            Func<ExtraWinType, bool> winTypePredicate) : base(targetState, responseHolder)
        {
            _winTypePredicate = winTypePredicate;
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return _winTypePredicate(re.Response.WinType) && ResponseCondition(re.Response);
        }

        protected virtual bool ResponseCondition(TResponse response)
        {
            return true;
        }
    }
}
