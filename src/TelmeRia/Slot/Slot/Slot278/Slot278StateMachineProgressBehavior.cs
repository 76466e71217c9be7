/*
 * Adds a "Progress" state to the game state machine and routes some flows through it. Stop enters
 * it when progress updates on feature start. EndOfFreeSpins and EndOfRespins enter it when
 * progress updates on feature end. From Progress the machine goes on to idle, scatter, respins
 * start, the win celebrations or bonus. The conditions are fetched by name at construction, so the
 * condition provider must register each of those names. The Regular, ReSpins and ExtraWin
 * behaviors are required because the states named here come from them.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot278
{
    public class Slot278StateMachineProgressBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        private readonly ICondition _isProgressUpdateOnFeatureStart;
        private readonly ICondition _isProgressUpdateOnFeatureEnd;
        private readonly ICondition _isRegularSpin;
        private readonly IResponseCondition<TResponse> _isRs;
        private readonly ICondition _isBonusWithoutExtraWin;

        /// <summary>
        /// Identifies this behavior as the progress behavior, so other behaviors can list it as
        /// required.
        /// </summary>
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Progress;

        public Slot278StateMachineProgressBehavior(
            ResponseHolder<TResponse> responseHolder,
            IConditionProvider conditionProvider) : base(responseHolder)
        {
            // Each name must match a condition registered with the provider; the respin condition
            // is the only one that is response-aware.
            _isProgressUpdateOnFeatureStart = conditionProvider.GetCondition<ICondition>("IsProgressUpdateOnFeatureStart");
            _isProgressUpdateOnFeatureEnd = conditionProvider.GetCondition<ICondition>("IsProgressUpdateOnFeatureEnd");
            _isRegularSpin = conditionProvider.GetCondition<ICondition>("IsRegularSpins");
            _isRs = conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsReSpins");
            _isBonusWithoutExtraWin = conditionProvider.GetCondition<ICondition>("IsBonusWithoutExtraWin");
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ReSpins;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // Entering Progress sends the response event, so the progress update is driven by the
            // current spin response.
            builder.AddResponseState("Progress").SubscribeOnEntered(() => SendResponseEvent(stm));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // A transition from Stop to Progress is added, and it is taken only when progress
            // updates on feature start.
            builder.From("Stop").MakeTransitionTo<ConditionalTransition>("Progress",
                t => new ConditionalTransition(t, _isProgressUpdateOnFeatureStart));

            // After free spins and after respins the same feature-end condition sends the machine
            // to Progress.
            builder.From("EndOfFreeSpins").MakeTransitionTo<ConditionalTransition>("Progress",
                t => new ConditionalTransition(t, _isProgressUpdateOnFeatureEnd));

            builder.From("EndOfRespins").MakeTransitionTo<ConditionalTransition>("Progress",
                t => new ConditionalTransition(t, _isProgressUpdateOnFeatureEnd));

            // Progress gets the outgoing paths that Stop or the end states would otherwise take.
            // Regular spins go back to Idle. The scatter and respins-start transitions take their
            // action from Stop. The big, mega and super win transitions are added twice: once for
            // the end of free spins, and once for the end of respins, gated by the respin
            // condition. A bonus without extra win goes to Bonus.
            builder.From("Progress")
                .BuildTransitionTo<ConditionalTransition>("Idle",
                    t => new ConditionalTransition(t, _isRegularSpin))
                .Then()
                .BuildTransitionTo<StopToScatter<TResponse>>("Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder))
                .TakingActionFrom("Stop")
                .Then()
                .BuildTransitionTo<StopToBeginRespins<TResponse>>("BeginRespins",
                    t => new StopToBeginRespins<TResponse>(t, ResponseHolder))
                .TakingActionFrom("Stop")
                .Then()
                .BuildTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("BigWin",
                    t => new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin))
                .Then()
                .BuildTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("MegaWin",
                    t => new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin))
                .Then()
                .BuildTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("SuperWin",
                    t => new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsSuperWin))
                .Then()
                .BuildTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("BigWin",
                    t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin, _isRs))
                .Then()
                .BuildTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("MegaWin",
                    t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin, _isRs))
                .Then()
                .BuildTransitionTo<EndRespinsToExtraWinTransition<TResponse>>("SuperWin",
                    t => new EndRespinsToExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsSuperWin, _isRs))
                .Then()
                .MakeTransitionTo<ConditionalTransition>("Bonus",
                    t => new ConditionalTransition(t, _isBonusWithoutExtraWin));

            // Bonus no longer leads to EndOfFreeSpins or EndOfRespins. It gets an always-true
            // transition to Idle, because the feature-end states are reached through Progress.
            builder.From("Bonus")
                .RemoveTransitionTo<BonusToEndFreeSpin<TResponse>>("EndOfFreeSpins")
                .RemoveTransitionTo<BonusToEndRespins<TResponse>>("EndOfRespins")
                .MakeTransitionTo<ConditionalTransition>("Idle",
                    t => new ConditionalTransition(t, true.ToCondition()));

            // The immediate-stop transition from Stop is refreshed after Stop has gained its new
            // transition to Progress.
            builder.From("Stop").RefreshTransitionTo<StopToImmediatelyStop<TResponse>>("ImmediatelyStop");
        }
    }
}
