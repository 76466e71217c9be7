using System;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin
{
    /// <summary>
    /// From the reel stop that begins respins to a win celebration, shown before the respins begin, when the
    /// condition on the current and previous responses holds (e.g. the respins start).
    /// </summary>
    public class StopToBeginReSpinsExtraWin<TResponse> : StopToExtraWin<TResponse> where TResponse : SpinResponse
    {
        public StopToBeginReSpinsExtraWin(AbstractState targetState, ResponseHolder<TResponse> responseHolder,
            Func<ExtraWinType, bool> winTypePredicate, ICondition<TResponse, TResponse> condition)
            : base(targetState, responseHolder, winTypePredicate, condition)
        {
        }
    }
}
