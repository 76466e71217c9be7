using System;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin
{
    /// <summary>
    /// From the end of respins to a win celebration, when the condition on the current and previous responses holds,
    /// as from the reel stop.
    /// </summary>
    public class EndRespinsToExtraWinTransition<TResponse> : StopToExtraWin<TResponse> where TResponse : SpinResponse
    {
        public EndRespinsToExtraWinTransition(AbstractState targetState, ResponseHolder<TResponse> responseHolder,
            Func<ExtraWinType, bool> winTypePredicate, ICondition<TResponse, TResponse> condition)
            : base(targetState, responseHolder, winTypePredicate, condition)
        {
        }
    }
}
