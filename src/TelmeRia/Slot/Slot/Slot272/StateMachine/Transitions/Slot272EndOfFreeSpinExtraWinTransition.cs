/*
 * Extra-win transition out of end of free spins. Besides the win-type predicate given to its base,
 * it requires that the response holds no remaining free spins.
 */
using System;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.Transitions
{
	public class Slot272EndOfFreeSpinExtraWinTransition<TResponse> : ExtraWinTransition<TResponse>
		where TResponse : SpinResponse
	{
		public Slot272EndOfFreeSpinExtraWinTransition(
			AbstractState targetState,
			ResponseHolder<TResponse> responseHolder,
			Func<ExtraWinType, bool> winTypePredicate) : base(targetState, responseHolder, winTypePredicate)
		{
		}

		protected override bool ResponseCondition(TResponse response)
		{
			return response.FreeSpins.Count == 0;
		}
	}
}
