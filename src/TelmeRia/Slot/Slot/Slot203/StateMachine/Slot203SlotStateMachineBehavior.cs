/*
 * Adds a Slot203 state-machine behavior that builds on the Regular and ExtraWin behaviors.
 * Entering BigWin, MegaWin or SuperWin sends a response event for the state machine. Bonus and
 * BonusRecovery each get transitions to those three states. Each transition is guarded by its
 * ExtraWinHelper test and by a regular-spin condition built from the free-spin and re-spin checks.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot203.StateMachine
{
	public class Slot203SlotStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
		where TResponse : SpinResponse
	{
		#region 203 Version

		public Slot203SlotStateMachineBehavior(ResponseHolder<TResponse> responseHolder)
			: base(responseHolder)
		{
		}

		public override StateMachineBehavior BehaviorType
		{
			get { return StateMachineBehavior.Slot203; }
		}

		protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
		{
			yield return StateMachineBehavior.Regular;
			yield return StateMachineBehavior.ExtraWin;
		}

		protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
		{
			// All three win states subscribe the same handler, which passes the exclusive state
			// stm to SendResponseEvent.
			builder.OnState("BigWin")
				.SubscribeOnEntered(() => SendResponseEvent(stm));

			builder.OnState("MegaWin")
				.SubscribeOnEntered(() => SendResponseEvent(stm));

			builder.OnState("SuperWin")
				.SubscribeOnEntered(() => SendResponseEvent(stm));
		}

		protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
		{
			// One set of condition objects is shared by all six transitions below.
			IsFreeSpins<TResponse> freeSpinsCondition = new IsFreeSpins<TResponse>();
			IsReSpins<TResponse> reSpinsCondition = new IsReSpins<TResponse>();
			var isRegularSpinCondition = new IsRegularSpin<TResponse>(freeSpinsCondition, reSpinsCondition);

			// Each target gets its own StopToExtraWin built with ResponseHolder, the matching
			// IsBigWin, IsMegaWin or IsSuperWin test, and the shared regular-spin condition.
			builder.From("Bonus")
				.MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin",
					t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin, isRegularSpinCondition))
				.MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin", t =>
					new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin, isRegularSpinCondition))
				.MakeTransitionTo<StopToExtraWin<TResponse>>("SuperWin", t =>
					new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsSuperWin, isRegularSpinCondition));

			// Mirrors the Bonus transitions exactly, so leaving BonusRecovery can reach the same
			// three win states under the same conditions.
			builder.From("BonusRecovery")
				.MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin",
					t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin, isRegularSpinCondition))
				.MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin", t =>
					new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin, isRegularSpinCondition))
				.MakeTransitionTo<StopToExtraWin<TResponse>>("SuperWin", t =>
					new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsSuperWin, isRegularSpinCondition));
		}

		#endregion
	}
}
