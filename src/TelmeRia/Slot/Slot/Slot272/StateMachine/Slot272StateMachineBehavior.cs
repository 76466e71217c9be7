/*
 * Adds this slot's state-machine layer on top of the Regular and ExtraWin behaviors. A spin
 * request moves from MakeRequest into BaseGame, MegaSymbol or FreeSpinFeature, depending on named
 * response conditions. From each of these it moves to Stop through five typed stop transitions,
 * each reusing the action of the same transition type from MakeRequest. A recovery chain runs from
 * InitGame through FreeSpinRecovery and BonusRecovery into FreeSpin or EndOfFreeSpins.
 * EndOfFreeSpins branches to BigWin or MegaWin. Entering the listed states sends the current
 * response back to the machine as an event.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot272.StateMachine.Transitions;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine
{
	public class Slot272StateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
		where TResponse : SpinResponse
	{
		/// <summary>
		/// Conditions are fetched by string name, so the provider must hold every name used in
		/// ConfigureTransitions.
		/// </summary>
		private readonly IConditionProvider _conditionProvider;

		public override StateMachineBehavior BehaviorType => StateMachineBehavior.ReleaseExtraWin;

		public Slot272StateMachineBehavior(ResponseHolder<TResponse> responseHolder, IConditionProvider conditionProvider)
			: base(responseHolder)
		{
			_conditionProvider = conditionProvider;
		}

		protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
		{
			yield return StateMachineBehavior.Regular;
			yield return StateMachineBehavior.ExtraWin;
		}

		protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
		{
			// On entry, each of these states sends the holder's current response to stm as a
			// ResponseEvent.
			builder.AddResponseState("BaseGame")
				.SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

			builder.AddResponseState("MegaSymbol")
				.SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

			builder.AddResponseState("FreeSpinFeature")
				.SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

			// Scatter and EndOfFreeSpins are reached with OnState instead of being added as
			// response states, but get the same entry handler.
			builder.OnState("Scatter")
				.SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

			builder.OnState("EndOfFreeSpins")
				.SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

		}

		protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
		{
			var isBaseGameCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsBaseGame");
			var isMegaSymbolCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsMegaSymbol");
			var isFreeSpinFeatureCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsFreeSpinFeature");

			// Each game mode gets a conditional entry from MakeRequest plus its own set of
			// transitions to Stop.
			CreateTransitionsForState(builder, "BaseGame", isBaseGameCondition);
			CreateTransitionsForState(builder, "MegaSymbol", isMegaSymbolCondition);
			CreateTransitionsForState(builder, "FreeSpinFeature", isFreeSpinFeatureCondition);

			var initToFreeSpinsRecoveryCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsInitToFreeSpinsRecovery");
			var bonusRecoveryToFreeSpinsCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsBonusRecoveryToFreeSpins");
			var bonusRecoveryToEndFreeSpinsCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsBonusRecoveryToEndFreeSpins");

			// Recovery chain: InitGame enters FreeSpinRecovery only when the init-to-free-spins
			// condition holds.
			builder.From("InitGame")
				.MakeTransitionTo<ConditionalResponseTransition<TResponse>>("FreeSpinRecovery",
					t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, initToFreeSpinsRecoveryCondition));

			// No condition is passed here, so leaving FreeSpinRecovery depends only on
			// InitToBonusRecovery itself.
			builder.From("FreeSpinRecovery")
				.MakeTransitionTo<InitToBonusRecovery<TResponse>>("BonusRecovery",
					t => new InitToBonusRecovery<TResponse>(t, ResponseHolder));

			// BonusRecovery splits two ways: to FreeSpin or to EndOfFreeSpins, each guarded by its
			// own named condition.
			builder.From("BonusRecovery")
				.MakeTransitionTo<ConditionalResponseTransition<TResponse>>("FreeSpin",
					t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusRecoveryToFreeSpinsCondition));

			builder.From("BonusRecovery")
				.MakeTransitionTo<ConditionalResponseTransition<TResponse>>("EndOfFreeSpins",
					t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, bonusRecoveryToEndFreeSpinsCondition));

			// Both targets use the same transition type and differ only in the win-type predicate,
			// IsBigWin or IsMegaWin.
			builder.From("EndOfFreeSpins")
				.MakeTransitionTo<Slot272EndOfFreeSpinExtraWinTransition<TResponse>>("BigWin",
					t => new Slot272EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin))
				.MakeTransitionTo<Slot272EndOfFreeSpinExtraWinTransition<TResponse>>("MegaWin",
					t => new Slot272EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin));
		}

		private void CreateTransitionsForState(IStateMachineBehaviorBuilder builder, string state, IResponseCondition<TResponse> condition)
		{
			// For example, with state "MegaSymbol" the machine enters MegaSymbol from MakeRequest
			// only when IsMegaSymbol holds.
			builder.From("MakeRequest")
				.MakeTransitionTo<ConditionalResponseTransition<TResponse>>(state,
					t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, condition));

			// All five stop transitions target Stop, and each takes its action from the transition
			// of the same type that starts at MakeRequest.
			builder.From(state)
				.BuildTransitionTo<MakeRequestToStopRegularSpin<TResponse>>("Stop",
					t => new MakeRequestToStopRegularSpin<TResponse>(t, ResponseHolder))
				.TakingActionFrom("MakeRequest")
				.Then().BuildTransitionTo<MakeRequestToStopBeginFreeSpin<TResponse>>("Stop",
					t => new MakeRequestToStopBeginFreeSpin<TResponse>(t, ResponseHolder))
				.TakingActionFrom("MakeRequest")
				.Then().BuildTransitionTo<MakeRequestToStopBonus<TResponse>>("Stop",
					t => new MakeRequestToStopBonus<TResponse>(t, ResponseHolder))
				.TakingActionFrom("MakeRequest")
				.Then().BuildTransitionTo<MakeRequestToStopFreeSpin<TResponse>>("Stop",
					t => new MakeRequestToStopFreeSpin<TResponse>(t, ResponseHolder))
				.TakingActionFrom("MakeRequest")
				.Then().BuildTransitionTo<MakeRequestToStopScatter<TResponse>>("Stop",
					t => new MakeRequestToStopScatter<TResponse>(t, ResponseHolder))
				.TakingActionFrom("MakeRequest");
		}
	}
}
