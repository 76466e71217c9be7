/*
 * Adds a combiner behavior to the game state machine that requires the ExtraWin behavior. Entering
 * the BigWin, MegaWin or SuperWin state sends a ResponseEvent carrying the current response back
 * into the machine. No transitions are added here.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine.Machine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot281
{
	public class Slot281StateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse : SpinResponse
	{
		public override StateMachineBehavior BehaviorType => StateMachineBehavior.Combiner;

		public Slot281StateMachineBehavior(ResponseHolder<TResponse> responseHolder)
			: base(responseHolder)
		{
		}

		/// <summary>
		/// ExtraWin is yielded as a required behavior, so it must be present alongside this one.
		/// </summary>
		protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
		{
			yield return StateMachineBehavior.ExtraWin;
		}

		protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
		{
			builder.OnState("BigWin").SubscribeOnEntered(delegate
			{
				// CurrentResponse is read when the state is entered, not when the handler is
				// registered.
				stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse));
			});
			builder.OnState("MegaWin").SubscribeOnEntered(delegate
			{
				stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse));
			});
			builder.OnState("SuperWin").SubscribeOnEntered(delegate
			{
				stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse));
			});
		}

		protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
		{
		}
	}
}
