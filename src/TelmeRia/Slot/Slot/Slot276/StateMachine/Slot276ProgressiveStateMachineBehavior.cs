/*
 * Inserts an optional Progressive response state after Stop. When the response condition
 * registered as "IsProgressiveEnabled" holds for the current response, Stop goes to Progressive,
 * and entering it sends the held response as an event. From Progressive, the response picks the
 * next state among free spin, scatter, bonus, regular spin, big win and mega win, using the same
 * Stop-to-X transition types that normally leave Stop. The big and mega win exits also need a
 * composite condition built from the free-spin and re-spin checks.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;
using System.Collections.Generic;
using SlotState = TelmeRia.Core.BaseGame.GameStateMachineStates;

namespace TelmeRia.Slot.Slot.Slot276.StateMachine
{
    public class Slot276ProgressiveStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse : SpinResponse
    {
        /// <summary>
        /// Used only to look up the "IsProgressiveEnabled" condition.
        /// </summary>
        private readonly IConditionProvider _conditionProvider;
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Custom;

        public Slot276ProgressiveStateMachineBehavior(ResponseHolder<TResponse> responseHolder, IConditionProvider conditionProvider) : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
        }

        /// <summary>
        /// 해당 Behavior 에 필요한 다른 Behavior 나열
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // The event is built directly as a ResponseEvent from ResponseHolder.CurrentResponse
            // instead of through SendResponseEvent, which the other behaviors use.
            builder.AddResponseState(Slot276GameStateMachineStates.Progressive)
                .SubscribeOnEntered(() =>
                {
                    stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse));
                });
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // Combines IsFreeSpins and IsReSpins in a CompositeResponseCondition and then inverts
            // it with GetInverted. The result is passed as the extra check on the BigWin and
            // MegaWin exits only.
            var regularSpinCondition = new CompositeResponseCondition<TResponse>(false, new ICondition<TResponse, TResponse>[] { new IsFreeSpins<TResponse>(), new IsReSpins<TResponse>() }).GetInverted();
            // Looked up by this fixed key rather than through a name convention, so the provider
            // is queried with exactly this string.
            var progressiveCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsProgressiveEnabled");

            // When progressiveCondition is false, this transition does not fire and the other
            // transitions defined from Stop apply unchanged.
            builder.From(nameof(SlotState.Stop))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>
                    (Slot276GameStateMachineStates.Progressive, t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, progressiveCondition));

            // Progressive reuses the Stop-to-X transition types, so leaving it follows the same
            // response checks as leaving Stop. None of these exits borrows an action with
            // TakingActionFrom.
            builder.From(Slot276GameStateMachineStates.Progressive)
                .MakeTransitionTo<StopToFreeSpin<TResponse>>(nameof(SlotState.FreeSpin), t => new StopToFreeSpin<TResponse>(t, base.ResponseHolder))
                .MakeTransitionTo<StopToScatter<TResponse>>(nameof(SlotState.Scatter), t => new StopToScatter<TResponse>(t, base.ResponseHolder))
                .MakeTransitionTo<StopToBonus<TResponse>>(nameof(SlotState.Bonus), t => new StopToBonus<TResponse>(t, base.ResponseHolder))
                .MakeTransitionTo<StopToRegularSpin<TResponse>>(nameof(SlotState.RegularSpin), t => new StopToRegularSpin<TResponse>(t, base.ResponseHolder))
                .MakeTransitionTo<StopToExtraWin<TResponse>>(nameof(SlotState.BigWin), t => new StopToExtraWin<TResponse>(t, base.ResponseHolder, ExtraWinHelper.IsBigWin, regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>(nameof(SlotState.MegaWin), t => new StopToExtraWin<TResponse>(t, base.ResponseHolder, ExtraWinHelper.IsMegaWin, regularSpinCondition));
        }
    }
}
