using System;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin
{
    /// <summary>
    /// From the end of free spins to the celebration of the free spins' win.
    /// </summary>
    public class EndOfFreeSpinExtraWinTransition<TResponse> : ExtraWinTransition<TResponse> where TResponse : SpinResponse
    {
        public EndOfFreeSpinExtraWinTransition(AbstractState targetState, ResponseHolder<TResponse> responseHolder,
            Func<ExtraWinType, bool> winTypePredicate) : base(targetState, responseHolder, winTypePredicate)
        {
        }
    }
}
